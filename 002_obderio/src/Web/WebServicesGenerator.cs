/*
 * Builds, compiles in memory, and returns a class named WebServices that derives from
 * System.Web.Services.WebService. The class gets one web method per repository web service, except
 * TransactionWebService entries, and one per transaction that names a web service. Each generated
 * method requires a session, reads an HttpSession from Session["httpSession"], and forwards the
 * call to its ScriptCall or TransactionCall. Script methods cast that call's result to the
 * declared return type. Transaction methods return a single output or assign several out
 * parameters. Validation runs before generation, and validation or compilation failures throw
 * instead of returning an assembly.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using obderio.Web.Configuration;
using ixrinia.Repository;
using ixrinia.Tools.Web.Services;

namespace obderio.Web
{
	public class WebServicesGenerator : IDisposable
	{
		/// <summary>
		/// Supplies the Namespace argument of the generated WebService attribute.
		/// </summary>
		private IHttpSettings m_HttpSettings;
		/// <summary>
		/// Source of both the web service definitions and the transaction definitions.
		/// </summary>
		private SidRepository m_Repository;
		/// <summary>
		/// Used both as the Session key and as the name of the generated local variable, so the
		/// generated code reads Session["httpSession"] into a local named httpSession.
		/// </summary>
		private const string HttpSessionName = "httpSession";

		/// <summary>
		/// Initializes a new instance of the WebServicesGenerator class to
		/// dynamically interface with the Web Server from code.
		/// </summary>
		public WebServicesGenerator(IHttpSettings httpSettings, SidRepository repository)
		{
			m_HttpSettings = httpSettings;
			m_Repository = repository;
		}

		/// <summary>
		/// Generates the web services.
		/// </summary>
		public Assembly GenerateWebServices()
		{
			var csCompiler = new CSharpCodeProvider();
			CompilerParameters compilerParameters = CreateCompilerParameters();
			var unitCode = new CodeCompileUnit();
			CodeNamespace codeNamespace = CreateCodeNamespace();

			unitCode.Namespaces.Add(codeNamespace);

			string[] names;
			// Validation reports invalid service names through the out array; a non-empty array
			// aborts before any code is generated.
			WebServiceRules.ValidateWebServiceContent(
				m_Repository.WebServices.WebServices,
				out names);

			if (names.Length > 0)
			{
				throw new InvalidWebServiceException(
					@"Invalid web service(s) are found. Check that the name and parameters of web service are unique and do not contain symbols or spaces. Following is invalid web service(s): " + string.Join(", ", names) + ".");
			}

			// The class is added to the namespace that is already in unitCode, so the compile
			// below includes it.
			GenerateWebServiceClass(codeNamespace);

			CompilerResults compilerResults = csCompiler.CompileAssemblyFromDom(
				compilerParameters,
				unitCode);

			// Any entry in Errors aborts with DynamicCompilationException, and the individual
			// messages are not carried into the exception.
			if (compilerResults.Errors.Count > 0)
			{
				throw new DynamicCompilationException(
					"Compilation error during generating web services.");
			}

			// GenerateInMemory is set, so the assembly is loaded and returned directly rather than
			// read from disk.
			return compilerResults.CompiledAssembly;
		}

		/// <summary>
		/// Temporary compiler files go under the system temp directory.
		/// </summary>
		private CompilerParameters CreateCompilerParameters()
		{
			// The executing assembly and the two ixrinia assemblies are referenced by location
			// because the generated code names HttpSession and imports their namespaces.
			return new CompilerParameters
			{
				ReferencedAssemblies =
				{
					"System.dll",
					"System.Data.dll",
					"System.Xml.dll",
					"System.Web.dll",
					"System.Web.Services.dll",
					Assembly.GetExecutingAssembly().Location,
					Assembly.GetAssembly(typeof(ixrinia.ApplicationContext.ApplicationModule)).Location,
					Assembly.GetAssembly(typeof(ixrinia.Utilities.LookColor)).Location,
				},
				GenerateExecutable = false,
				GenerateInMemory = true,
				IncludeDebugInformation = false,
				TempFiles = new TempFileCollection(System.IO.Path.GetTempPath()),
			};
		}

		/// <summary>
		/// The generated code names the WebService and WebMethod attributes and HttpSession by
		/// short name, so these imports are what resolve them.
		/// </summary>
		private CodeNamespace CreateCodeNamespace()
		{
			return new CodeNamespace("obderio")
			{
				Imports =
				{
					new CodeNamespaceImport("System"),
					new CodeNamespaceImport("System.Web.Services"),
					new CodeNamespaceImport("System.Web.Services.Protocols"),
					new CodeNamespaceImport("System.Web.Services.Description"),
					new CodeNamespaceImport("ixrinia.ApplicationContext"),
					new CodeNamespaceImport("ixrinia.Utilities"),
				},
			};
		}

		/// <summary>
		/// Creates the type from a string
		/// </summary>
		public static Type CreateTypeFromString(string strTypeName)
		{
			// Matching ignores case because of OrdinalIgnoreCase, so "BOOLEAN" gives bool. Null,
			// blank or unrecognised names such as "Decimal" fall back to string. "Integer" and
			// "Long" both give Int32, and "string[]" gives string[].
			if (string.IsNullOrWhiteSpace(strTypeName))
				return typeof(string);
			if (string.Compare(strTypeName.ToLower(), "Byte", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Byte);
			if (string.Compare(strTypeName.ToLower(), "Boolean", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(bool);
			if (string.Compare(strTypeName.ToLower(), "Integer", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Int32);
			if (string.Compare(strTypeName.ToLower(), "Char", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Char);
			if (string.Compare(strTypeName.ToLower(), "Long", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Int32);
			if (string.Compare(strTypeName.ToLower(), "Single", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Single);
			if (string.Compare(strTypeName.ToLower(), "Double", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(Double);
			if (string.Compare(strTypeName.ToLower(), "string[]", StringComparison.OrdinalIgnoreCase) == 0)
				return typeof(string[]);
			return typeof(string);
		}

		/// <summary>
		/// True at the first null or empty entry; an empty array gives false.
		/// </summary>
		private bool HasEmptyFieldNames(string[] fieldNames)
		{
			foreach (var fieldName in fieldNames)
			{
				if (string.IsNullOrEmpty(fieldName))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates the WebServices class and fills it with one method per eligible definition.
		/// </summary>
		private void GenerateWebServiceClass(CodeNamespace codeNamespace)
		{
			var webClass = new CodeTypeDeclaration("WebServices");

			webClass.Attributes = MemberAttributes.Final;

			// Adding WebService attribute to webClass
			webClass.CustomAttributes.Add(
				new CodeAttributeDeclaration(
					"WebService",
					new[]
					{
						new CodeAttributeArgument(
							"Namespace",
							new CodePrimitiveExpression(m_HttpSettings.WebServicesNamespace))
					}));

			codeNamespace.Types.Add(webClass);

			// Deriving from WebService gives the generated methods the Session property that their
			// statements read.
			webClass.BaseTypes.Add(new CodeTypeReference(typeof(System.Web.Services.WebService)));

			// Adding WebMethod attribute and session opening calls to webMethod
			foreach (WebService webService in m_Repository.WebServices.WebServices)
			{
				// Entries of type TransactionWebService get no method from this loop.
				if (typeof(TransactionWebService).IsInstanceOfType(webService))
					continue;
				GenerateWebMethod(webClass, webService);
			}

			foreach (Transaction transaction in m_Repository.Transactions.Transactions)
			{
				// A transaction without a web service name is not exposed.
				if (string.IsNullOrEmpty(transaction.WebServiceName))
				{
					continue;
				}
				// Field names become parameter and variable names in the generated code, so a
				// transaction with any blank name is skipped silently rather than failing
				// compilation.
				if (HasEmptyFieldNames(transaction.InputFieldNames) || HasEmptyFieldNames(transaction.OutputFieldNames))
				{
					continue;
				}
				GenerateTransactionWebMethod(webClass, transaction);
			}
		}

		/// <summary>
		/// The generated body is appended in this order: throw if this.Session is null; HttpSession
		/// httpSession = (HttpSession)this.Session["httpSession"]; throw if httpSession is null;
		/// object pReturn = httpSession.ScriptCall(...); return (T)pReturn. Later statements
		/// reference locals that earlier ones declare, so the order of these calls must stay as it
		/// is.
		/// </summary>
		private void GenerateWebMethod(CodeTypeDeclaration webClass, WebService webService)
		{
			// variety of necessary objects
			var webMethod = new CodeMemberMethod();

			// Define the webMethod name
			webMethod.Name = webService.Name;

			GenerateWebMethodReturn(webMethod, webService);
			GenerateWebMethodArguments(webMethod, webService);
			GenerateWebMethodCustomAttributes(webMethod);
			GenerateSessionValidation(webMethod.Statements);
			GenerateDeclareHttpSession(webMethod.Statements);
			GenerateScriptCallInvokeStatement(webMethod.Statements, webService);
			GenerateReturnStatement(webMethod.Statements, webService);

			// Add it to the webClass
			webClass.Members.Add(webMethod);
		}

		private void GenerateWebMethodReturn(CodeMemberMethod webMethod, WebService webServiceDefinition)
		{
			// Also makes the method public, which the generated web method needs.
			webMethod.ReturnType = new CodeTypeReference(CreateTypeFromString(webServiceDefinition.ReturnType));
			webMethod.Attributes = MemberAttributes.Public;
		}

		private void GenerateWebMethodArguments(CodeMemberMethod webMethod, WebService webServiceDefinition)
		{
			foreach (WebService.Argument argument in webServiceDefinition.Arguments)
			{
				// Each argument keeps its declared name, and its type comes from
				// CreateTypeFromString; for example, an argument typed "Integer" becomes a
				// System.Int32 parameter.
				webMethod.Parameters.Add(
					new CodeParameterDeclarationExpression(
						CreateTypeFromString(argument.Type).FullName,
						argument.Name));
			}
		}

		/// <summary>
		/// Replaces any existing attributes with [WebMethod(EnableSession = true)], which gives the
		/// generated method access to Session.
		/// </summary>
		private void GenerateWebMethodCustomAttributes(CodeMemberMethod webMethod)
		{
			var codeAttributeCollection = new CodeAttributeDeclarationCollection();

			codeAttributeCollection.Add(
				new CodeAttributeDeclaration(
					"WebMethod",
					new CodeAttributeArgument(
						"EnableSession",
						new CodePrimitiveExpression(true))));

			webMethod.CustomAttributes = codeAttributeCollection;
		}

		/// <summary>
		/// CodePrimitiveExpression with no value stands for null, so the condition is this.Session
		/// == null.
		/// </summary>
		private void GenerateSessionValidation(CodeStatementCollection statements)
		{
			var tempCodeStatementCollection = new CodeStatementCollection
			{
				new CodeThrowExceptionStatement(
						new CodeObjectCreateExpression(
							typeof(Exception).FullName,
							new CodePrimitiveExpression("No session")))
			};

			// The throw statement is copied into an array because CodeConditionStatement takes its
			// true branch as a CodeStatement array.
			var codeStatementArray = new CodeStatement[1];
			tempCodeStatementCollection.CopyTo(codeStatementArray, 0);

			var sessionValidation = new CodeConditionStatement(
				new CodeBinaryOperatorExpression(
					new CodeFieldReferenceExpression(
						new CodeThisReferenceExpression(),
						"Session"),
					CodeBinaryOperatorType.IdentityEquality,
					new CodePrimitiveExpression()),
				codeStatementArray);

			statements.Add(sessionValidation);
		}

		private void GenerateDeclareHttpSession(CodeStatementCollection statements)
		{
			var httpSessionRef = new CodeArrayIndexerExpression(
					new CodeFieldReferenceExpression(
						new CodeThisReferenceExpression(),
						"Session"),
					new CodePrimitiveExpression(HttpSessionName));

			// A direct cast, so a stored object of another type throws InvalidCastException, while
			// a missing entry casts to null and is caught by the check below.
			var httpSessionDeclarationStatement =
				new CodeVariableDeclarationStatement(typeof(HttpSession), HttpSessionName,
					new CodeCastExpression(typeof(HttpSession), httpSessionRef));

			var tempCodeStatementCollection = new CodeStatementCollection
			{
				new CodeThrowExceptionStatement(
						new CodeObjectCreateExpression(
							typeof(Exception),
							new CodePrimitiveExpression("No HttpSession")))
			};

			var codeStatementArray = new CodeStatement[1];
			tempCodeStatementCollection.CopyTo(codeStatementArray, 0);

			var httpSessionValidation = new CodeConditionStatement(
				new CodeBinaryOperatorExpression(
					new CodeVariableReferenceExpression(HttpSessionName),
					CodeBinaryOperatorType.IdentityEquality,
					new CodePrimitiveExpression()),
				codeStatementArray);

			// The declaration must come before the null check because the check refers to the
			// local it declares.
			statements.Add(httpSessionDeclarationStatement);
			statements.Add(httpSessionValidation);
		}

		private void GenerateScriptCallInvokeStatement(CodeStatementCollection statements, WebService webService)
		{
			// Builds the argument array passed to ScriptCall; ReverseParameterOrder decides
			// whether the method's parameters are passed first-to-last or last-to-first.
			var orderedCodeArgumentArray = new CodeExpression[webService.Arguments.Count];

			int startIndex,
				changeIndexBy;

			if (webService.ReverseParameterOrder)
			{
				startIndex = webService.Arguments.Count - 1;
				changeIndexBy = -1;
			}
			else
			{
				startIndex = 0;
				changeIndexBy = 1;
			}

			// i fills the array forward while startIndex walks the arguments in the chosen
			// direction. For arguments (a, b, c) reversed, startIndex goes 2, 1, 0, giving {c, b,
			// a}.
			for (int i = 0; i >= 0 && i < webService.Arguments.Count; i++, startIndex += changeIndexBy)
			{
				orderedCodeArgumentArray[i] =
					new CodeVariableReferenceExpression(webService.Arguments[startIndex].Name);
			}

			// Script and Function are embedded as string literals, the arguments are wrapped in a
			// new object[], and a literal true is passed as the last argument.
			var scriptCallExpression = new CodeMethodInvokeExpression(
				new CodeVariableReferenceExpression(HttpSessionName),
				"ScriptCall",
				new CodePrimitiveExpression(webService.Script),
				new CodePrimitiveExpression(webService.Function),
				new CodeArrayCreateExpression(typeof(object), orderedCodeArgumentArray),
				new CodePrimitiveExpression(true));

			// The result is stored as object in pReturn, which GenerateReturnStatement reads.
			var scriptCallReturn = new CodeVariableDeclarationStatement(
				typeof(object), "pReturn", scriptCallExpression);

			statements.Add(scriptCallReturn);
		}

		private void GenerateReturnStatement(CodeStatementCollection statements, WebService webService)
		{
			// The cast uses the same mapping as the declared return type. For value types it is an
			// unboxing cast, so the object must hold exactly that type.
			var castedReturn = new CodeCastExpression(
				CreateTypeFromString(webService.ReturnType),
				new CodeVariableReferenceExpression("pReturn"));

			statements.Add(
				new CodeMethodReturnStatement(castedReturn));
		}

		/// <summary>
		/// Generated transaction methods take string parameters and call TransactionCall. With one
		/// output field they return it as a string; with several they assign out parameters; with
		/// none they return void, the default return type of CodeMemberMethod.
		/// </summary>
		private void GenerateTransactionWebMethod(CodeTypeDeclaration webClass, Transaction transactionDefinition)
		{
			// variety of necessary objects
			var webMethod = new CodeMemberMethod();

			// Define the webMethod name
			webMethod.Name = transactionDefinition.WebServiceName;

			// Define the webMethod
			webMethod.Attributes = MemberAttributes.Public;

			GenerateTransactionCallReturn(webMethod, transactionDefinition);
			GenerateTransactionWebMethodArguments(webMethod, transactionDefinition);

			GenerateWebMethodCustomAttributes(webMethod);
			GenerateSessionValidation(webMethod.Statements);
			GenerateDeclareHttpSession(webMethod.Statements);
			GenerateTransactionCallInvokeStatement(webMethod.Statements, transactionDefinition);
			GenerateTransactionReturnValidation(webMethod.Statements, transactionDefinition);
			GenerateTransactionAssignOutParameters(webMethod.Statements, transactionDefinition);

			// Add it to the webClass
			webClass.Members.Add(webMethod);
		}

		private void GenerateTransactionCallReturn(CodeMemberMethod webMethod, Transaction transactionDefinition)
		{
			// Any count other than one leaves the return type void.
			if (transactionDefinition.OutputFieldNames.Length == 1)
			{
				webMethod.ReturnType = new CodeTypeReference(typeof(string));
			}
		}

		private void GenerateTransactionWebMethodArguments(CodeMemberMethod webMethod, Transaction transactionDefinition)
		{
			Type stringType = typeof(string);

			foreach (string inputFieldName in transactionDefinition.InputFieldNames)
			{
				webMethod.Parameters.Add(
					new CodeParameterDeclarationExpression(
						stringType.FullName,
						inputFieldName));
			}

			// Out parameters follow the inputs, and every one of them is assigned by
			// GenerateTransactionAssignOutParameters, as C# requires before the method returns.
			if (transactionDefinition.OutputFieldNames.Length > 1)
			{
				foreach (string outputFieldName in transactionDefinition.OutputFieldNames)
				{
					CodeParameterDeclarationExpression codeOutputParameter =
						new CodeParameterDeclarationExpression(
							stringType.FullName,
							outputFieldName);

					codeOutputParameter.Direction = FieldDirection.Out;

					webMethod.Parameters.Add(
						codeOutputParameter);
				}
			}
		}

		/// <summary>
		/// Emits string[] pOutArguments = httpSession.TransactionCall(transactionName, new string[]
		/// { inputs in order }).
		/// </summary>
		private void GenerateTransactionCallInvokeStatement(CodeStatementCollection statements, Transaction transactionDefinition)
		{
			string[] inputFieldNames = transactionDefinition.InputFieldNames;
			var inputFieldExpressions = new CodeExpression[inputFieldNames.Length];

			for (int i = 0; i < inputFieldNames.Length; i++)
			{
				inputFieldExpressions[i] =
					new CodeVariableReferenceExpression(inputFieldNames[i]);
			}

			string[] outputFieldNames = transactionDefinition.OutputFieldNames;
			var outputFieldExpressions = new CodeExpression[outputFieldNames.Length];

			for (int i = 0; i < outputFieldNames.Length; i++)
			{
				outputFieldExpressions[i] =
					new CodeVariableReferenceExpression(outputFieldNames[i]);
			}

			var transactionCallExpression = new CodeMethodInvokeExpression(
				new CodeVariableReferenceExpression(HttpSessionName),
				"TransactionCall",
				new CodePrimitiveExpression(transactionDefinition.Name),
				new CodeArrayCreateExpression(typeof(string), inputFieldExpressions));

			CodeVariableDeclarationStatement transactionCallReturn;

			transactionCallReturn = new CodeVariableDeclarationStatement(
					new CodeTypeReference(new CodeTypeReference(typeof(string)), 1),
					"pOutArguments",
					transactionCallExpression);


			statements.Add(transactionCallReturn);
		}

		private void GenerateTransactionReturnValidation(CodeStatementCollection statements, Transaction transactionDefinition)
		{
			var tempCodeStatementCollection = new CodeStatementCollection
			{
				new CodeThrowExceptionStatement(
						new CodeObjectCreateExpression(
							typeof(Exception).FullName,
							new CodePrimitiveExpression("Array not long enough")))
			};

			var codeStatementArray = new CodeStatement[1];
			tempCodeStatementCollection.CopyTo(codeStatementArray, 0);

			// Emits a check that throws when pOutArguments.Length differs from the output count.
			// For example, three outputs with two returned values throw before any assignment;
			// with zero outputs, any non-empty result throws.
			var transactionReturnValidation = new CodeConditionStatement(
				new CodeBinaryOperatorExpression(
						new CodePropertyReferenceExpression(
							new CodeVariableReferenceExpression("pOutArguments"),
							"Length"),
					CodeBinaryOperatorType.IdentityInequality,
						new CodePrimitiveExpression(transactionDefinition.OutputFieldNames.Length)),
				codeStatementArray);

			statements.Add(transactionReturnValidation);
		}

		private void GenerateTransactionAssignOutParameters(CodeStatementCollection statements, Transaction transactionDefinition)
		{
			string[] outputFieldNames = transactionDefinition.OutputFieldNames;

			// With outputs {A, B} this emits A = pOutArguments[0]; B = pOutArguments[1]. With one
			// output it emits return pOutArguments[0]. With none it emits nothing, and the method
			// simply ends.
			if (outputFieldNames.Length > 1)
			{
				for (int i = 0; i < outputFieldNames.Length; i++)
				{
					var codeAssignArgument = new CodeAssignStatement(
						new CodeVariableReferenceExpression(outputFieldNames[i]),
						new CodeIndexerExpression(
							new CodeVariableReferenceExpression("pOutArguments"),
							new CodePrimitiveExpression(i)));

					statements.Add(codeAssignArgument);
				}
			}
			else if (outputFieldNames.Length == 1)
			{
				statements.Add(
					new CodeMethodReturnStatement(
						new CodeIndexerExpression(
							new CodeVariableReferenceExpression("pOutArguments"),
							new CodePrimitiveExpression(0))));
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing,
		/// releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			throw new NotImplementedException();
		}
	}
}
