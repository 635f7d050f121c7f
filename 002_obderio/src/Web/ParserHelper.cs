/*
 * Turns slash-separated object paths into dotted runtime expressions and evaluates them as reads,
 * writes or method calls, each in a fresh runtime context pushed onto the runtime manager for the
 * duration of the call. Method arguments that are strings or lists are not written into the
 * expression text. Instead they are bound to temporary variables whose names appear in the call,
 * and ScopeVariable adds these variables for the evaluation and removes them afterwards. The Task
 * results are always already completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ixrinia.Objects;
using ixrinia.Runtime;
using ixrinia.Utilities;
using Parser = ixrinia.Runtime.Parser;

namespace obderio.Web
{
	public class ParserHelper
	{
		public static string ConvertToExpression(string paths)
		{
			// A trailing slash is dropped first, so "Screen/Field/Text/" becomes
			// "Screen.Field.Text".
			return string.Join(".", paths.TrimEnd('/').Split('/'));
		}

		public static string ConvertToMethodExpression(string paths, out IDictionary<string, Value> variables, params object[] parameters)
		{
			var exp = new StringBuilder(ConvertToExpression(paths));

			var variableDictionary = new Dictionary<string, Value>();

			if (parameters != null && parameters.Length > 0)
			{
				// Strings and lists become generated names such as "_var" plus 32 hex digits,
				// backed by a Value in the dictionary; other arguments go in through their string
				// form. For paths "A/B" with ("x", 5) the result is "A.B(_var…,5)", with the
				// variable holding "x".
				parameters = parameters.Select(s =>
				{
					if (s is List<object> os)
					{
						var name = "_var" + Guid.NewGuid().ToString("N");
						variableDictionary.Add(name, Value.Converter.ToValue(os.ToArray()));
						return name;
					}
					
					if (s is string str)
					{
						var name = "_var" + Guid.NewGuid().ToString("N");
						variableDictionary.Add(name, new Value(str));
						return name;
					}
					return s;
				}).ToArray();
				exp.Append("(" + string.Join(",", parameters) + ")");
			}
			else
				exp.Append("()");

			variables = variableDictionary;

			return exp.ToString();
		}

		public static Task<Value> CalculateGet(IRuntimeEnvironment runtimeEnvironment, string paths)
		{
			var expression = ConvertToExpression(paths);

			var lValue = new LValue();

			var runtimeContext = new RuntimeContext(null);

			// Disposing the pushed context removes it again once the value has been resolved.
			using (runtimeEnvironment.RuntimeManager.Push(runtimeContext, null))
			{
				lValue = Parser.CalculateLValue(runtimeEnvironment, expression, new Parser.CalculateLValueOptions
				{
					AutoDefineUndefinedVariables = false,
					EvaluateDefaultProperties = false
				});
			}

			var val = lValue?.GetRawValue();

			// Enum values come back as their member name, not their number.
			if (val != null && val.GetType().IsEnum) return Task.FromResult(new Value(val.ToString()));

			return Task.FromResult(lValue?.Get() ?? default(Value));
		}

		public static Task<Value> CalculateSet(IRuntimeEnvironment runtimeEnvironment, string paths, Value targetValue)
		{
			var expression = ConvertToExpression(paths);

			var lValue = new LValue();
			var runtimeContext = new RuntimeContext(null);
			
			using (runtimeEnvironment.RuntimeManager.Push(runtimeContext, null))
			{
				lValue = Parser.CalculateLValue(runtimeEnvironment, expression, new Parser.CalculateLValueOptions
				{
					AutoDefineUndefinedVariables = true,
					EvaluateDefaultProperties = false
				});
				lValue.Set(targetValue);
			}
			return Task.FromResult(lValue.Get());
		}

		public static Task<Value> CalculateMethod(IRuntimeEnvironment runtimeEnvironment, string paths, params object[] parameters)
		{
			var expression = ConvertToMethodExpression(paths, out var variables, parameters);

			var result = new Value();
			var runtimeContext = new RuntimeContext(null);

			// The temporary argument variables exist only while the expression is evaluated.
			using (new ScopeVariable(runtimeEnvironment.VariableManager, variables))
			using (runtimeEnvironment.RuntimeManager.Push(runtimeContext, null))
			{
				result = Parser.CalculateExpression(runtimeEnvironment, expression);
			}

			return Task.FromResult(result);
		}

		public static (string parentPaths, string propertyPath) SplitLastPath(string objectModelPaths)
		{
			var expression = ConvertToExpression(objectModelPaths);
			// "A/B/C" gives ("A.B", "C"); a path with no dot, such as "A", gives ("A", null).
			var index = expression.LastIndexOf(".", StringComparison.Ordinal);
			
			if (index == -1) return (expression, null);

			var property = expression.Substring(index + 1);

			var parent = expression.Substring(0, index);

			return (parent, property);
		}
	}


	/// <summary>
	/// Adds each dictionary entry as a runtime variable when constructed and removes each one by
	/// name on Dispose, which ties the variables to a using block.
	/// </summary>
	public class ScopeVariable : IDisposable
	{
		private readonly IDictionary<string, Value> m_VariableNames;
		private readonly IVariableManager m_VariableManager;

		public ScopeVariable(IVariableManager variableManager, IDictionary<string, Value> variableNames)
		{
			this.m_VariableNames = variableNames;
			m_VariableManager = variableManager;
			m_VariableNames.ForEach(variable => { m_VariableManager.Add(variable.Key, variable.Value); });
		}

		public void Dispose()
		{
			m_VariableNames.ForEach(variable =>
			{
				var runVariable = m_VariableManager.Find(variable.Key);
				m_VariableManager.Remove(runVariable);
			});
		}
	}
}
