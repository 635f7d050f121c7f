/*
 * Base for operators that combine expressions: it stores a type word and a list of operand
 * expressions, and Json.NET serializes both as type and operands.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CLogicOperator : IExpression, ILogicOperator
    {
        #region Protected Members
        protected string m_sType;
        protected List<IExpression> m_Operands;
        #endregion
        #region Constructors
        /// <summary>
        /// This form leaves Operands null until it is set.
        /// </summary>
        public CLogicOperator() { }

        /// <summary>
        /// Stores the list reference itself, so the operator and the caller share one list.
        /// </summary>
        public CLogicOperator(List<IExpression> Operands)
        {
            m_Operands = Operands;
        }
        #endregion
        #region Public Accessors

        /// <summary>
        /// There is no setter; only subclass constructors fill m_sType, and a plain CLogicOperator
        /// keeps a null type.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type
        {
            get { return m_sType; }
        }

        [JsonProperty(PropertyName = "operands")]
        public List<IExpression> Operands
        {
            get { return m_Operands; }
            set { m_Operands = value; }
        }
        #endregion
    }
}
