namespace obderio.Web.Helpers
{
    /// <summary>
    /// Scoping class to automagically write JavaScript instructions
    /// </summary>
    /// <remarks>
    /// Interally calls JavaScriptBuilder.OpenBlock(),
    /// which includes an increase in the <see cref="JavaScriptBuilder.IdentationLevel"/>.
    /// </remarks>
    public class ScopeJavaScriptCodeBlock: System.IDisposable
    {
        /// <summary>
        /// Gets the parent <see cref="JavaScriptBuilder"/>.
        /// </summary>
        /// <value>The script builder.</value>
        private JavaScriptBuilder JavaScriptBuilder { get; }

        /// <summary>
        /// Initializes a new <see cref="ScopeJavaScriptCodeBlock"/>  instance.
        /// </summary>
        /// <remarks>
        /// Calls <see cref="JavaScriptBuilder.OpenBlock()"/>.
        /// </remarks>
        /// <param name="javaScriptBuilder">The parent <see cref="JavaScriptBuilder"/></param>
        public ScopeJavaScriptCodeBlock(JavaScriptBuilder javaScriptBuilder)
        {
            // Meant for a using block: construction opens the block and Dispose closes it, so
            // nesting in the C# mirrors nesting in the script.
            this.JavaScriptBuilder = javaScriptBuilder;
            this.JavaScriptBuilder.OpenBlock();
        }

        /// <summary>
        /// Initializes a new <see cref="ScopeJavaScriptCodeBlock"/> instance and starts a new block
        /// with the specified <paramref name="openingStatement"/>.
        /// </summary>
        /// <remarks>
        /// Calls <see cref="JavaScriptBuilder.OpenBlock()"/>.
        /// </remarks>
        /// <param name="javaScriptBuilder">The parent <see cref="JavaScriptBuilder"/></param>
        /// <param name="openingStatement">The statement used to open the block.</param>
        public ScopeJavaScriptCodeBlock(JavaScriptBuilder javaScriptBuilder, string openingStatement)
        {
            this.JavaScriptBuilder = javaScriptBuilder;
            // The statement is written before OpenBlock so the block follows it, for example after
            // an if or a function header.
            this.JavaScriptBuilder.AddLine(openingStatement);
            this.JavaScriptBuilder.OpenBlock();
        }

        /// <summary>
        /// This is the scoping class that handles the object. After the closing brace '}' has been output, the
        /// <see cref="JavaScriptBuilder"/> is instructed to reduce the 
        /// <see cref="JavaScriptBuilder.IdentationLevel"/> because the block is considered closed.
        /// </summary>
        public void Dispose()
        {
            // There is no guard against a second call, so each Dispose closes one more block.
            // Dispose exactly once.
            this.JavaScriptBuilder.CloseBlock();
        }
    }
}
