// Stand-in for the session engine (ixrinia.*) that obderio runs on: the expression parser for the simple expressions the callers pass.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ixrinia.Objects;

namespace ixrinia.Runtime
{
    /// <summary>
    /// Evaluates expressions: numbers, "strings", variables, global objects with .Property and
    /// .Method(args) paths, built-in functions, unary minus, * / \ Mod, + -, &amp; (join), comparisons
    /// (= &lt;&gt; &lt; &gt; &lt;= &gt;=), And, Or, Not and parentheses.
    /// </summary>
    public static class Parser
    {
        public class CalculateLValueOptions
        {
            public bool AutoDefineUndefinedVariables { get; set; }
            public bool EvaluateDefaultProperties { get; set; }
        }

        public static Value CalculateExpression(IRuntimeEnvironment environment, string expression)
        {
            var reader = new Reader(environment, expression);
            Value value = reader.ParseExpression();
            reader.ExpectEnd();
            return value;
        }

        public static LValue CalculateLValue(IRuntimeEnvironment environment, string expression, CalculateLValueOptions options)
        {
            var reader = new Reader(environment, expression);
            LValue lValue = reader.ParsePath(options ?? new CalculateLValueOptions());
            reader.ExpectEnd();
            return lValue;
        }

        private sealed class Reader
        {
            private readonly IRuntimeEnvironment m_Environment;
            private readonly List<string> m_Tokens;
            private int m_Position;

            public Reader(IRuntimeEnvironment environment, string expression)
            {
                m_Environment = environment;
                m_Tokens = Tokenize(expression ?? string.Empty);
            }

            private string Peek => m_Position < m_Tokens.Count ? m_Tokens[m_Position] : null;

            private bool Accept(string token)
            {
                if (Peek != null && string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
                {
                    m_Position++;
                    return true;
                }
                return false;
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                    throw new ParserException("'" + token + "' expected" + (Peek != null ? " before '" + Peek + "'." : " at the end."));
            }

            public void ExpectEnd()
            {
                if (Peek != null)
                    throw new ParserException("Unexpected '" + Peek + "'.");
            }

            public Value ParseExpression()
            {
                Value left = ParseAnd();
                while (Accept("Or"))
                {
                    Value right = ParseAnd();
                    left = Value.From(left.ToBoolean() || right.ToBoolean());
                }
                return left;
            }

            private Value ParseAnd()
            {
                Value left = ParseNot();
                while (Accept("And"))
                {
                    Value right = ParseNot();
                    left = Value.From(left.ToBoolean() && right.ToBoolean());
                }
                return left;
            }

            private Value ParseNot()
            {
                if (Accept("Not"))
                    return Value.From(!ParseNot().ToBoolean());
                return ParseComparison();
            }

            private Value ParseComparison()
            {
                Value left = ParseJoin();
                foreach (string op in new[] { "=", "<>", "<=", ">=", "<", ">" })
                {
                    if (!Accept(op))
                        continue;
                    Value right = ParseJoin();
                    int compare = left.IsNumber && right.IsNumber || left.IsNumber && IsNumeric(right) || right.IsNumber && IsNumeric(left)
                        ? left.ToDouble().CompareTo(right.ToDouble())
                        : string.Compare(left.ToString(), right.ToString(), StringComparison.Ordinal);
                    switch (op)
                    {
                        case "=": return Value.From(compare == 0);
                        case "<>": return Value.From(compare != 0);
                        case "<=": return Value.From(compare <= 0);
                        case ">=": return Value.From(compare >= 0);
                        case "<": return Value.From(compare < 0);
                        default: return Value.From(compare > 0);
                    }
                }
                return left;
            }

            private Value ParseJoin()
            {
                Value left = ParseAdditive();
                while (Accept("&"))
                    left = Value.From(left.ToString() + ParseAdditive().ToString());
                return left;
            }

            private Value ParseAdditive()
            {
                Value left = ParseTerm();
                while (true)
                {
                    if (Accept("+"))
                    {
                        Value right = ParseTerm();
                        left = left.IsString && right.IsString ? Value.From(left.ToString() + right.ToString()) : Number(left.ToDouble() + right.ToDouble());
                    }
                    else if (Accept("-"))
                        left = Number(left.ToDouble() - ParseTerm().ToDouble());
                    else
                        return left;
                }
            }

            private Value ParseTerm()
            {
                Value left = ParseUnary();
                while (true)
                {
                    if (Accept("*"))
                        left = Number(left.ToDouble() * ParseUnary().ToDouble());
                    else if (Accept("/"))
                    {
                        double divisor = ParseUnary().ToDouble();
                        if (divisor == 0)
                            throw new ParserException("Division by zero.");
                        left = Number(left.ToDouble() / divisor);
                    }
                    else if (Accept("\\") || Accept("Mod"))
                    {
                        bool isMod = string.Equals(m_Tokens[m_Position - 1], "Mod", StringComparison.OrdinalIgnoreCase);
                        long divisor = (long)Math.Round(ParseUnary().ToDouble());
                        if (divisor == 0)
                            throw new ParserException("Division by zero.");
                        long dividend = (long)Math.Round(left.ToDouble());
                        left = Number(isMod ? dividend % divisor : dividend / divisor);
                    }
                    else
                        return left;
                }
            }

            private Value ParseUnary()
            {
                if (Accept("-"))
                    return Number(-ParseUnary().ToDouble());
                if (Accept("+"))
                    return ParseUnary();
                return ParsePrimary();
            }

            private Value ParsePrimary()
            {
                string token = Peek;
                if (token == null)
                    throw new ParserException("Expression expected.");
                if (Accept("("))
                {
                    Value inner = ParseExpression();
                    Expect(")");
                    return inner;
                }
                if (token[0] == '"')
                {
                    m_Position++;
                    return Value.From(token.Substring(1, token.Length - 2).Replace("\"\"", "\""));
                }
                if (char.IsDigit(token[0]) || token[0] == '.')
                {
                    m_Position++;
                    double number;
                    if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        throw new ParserException("Bad number '" + token + "'.");
                    return Number(number);
                }
                if (string.Equals(token, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(token, "False", StringComparison.OrdinalIgnoreCase))
                {
                    m_Position++;
                    return Value.From(string.Equals(token, "True", StringComparison.OrdinalIgnoreCase));
                }
                return ParsePath(new CalculateLValueOptions()).Get();
            }

            /// <summary>name[(args)][.member[(args)]]...: a variable, a global object or a built-in, then its members.</summary>
            public LValue ParsePath(CalculateLValueOptions options)
            {
                string name = ReadIdentifier();
                List<Value> arguments = ReadArguments();
                LValue current;
                Variable variable = m_Environment.VariableManager.Find(name);
                object global;
                Value builtinResult;
                if (variable != null && arguments == null)
                    current = new LValue(() => variable.Value, v => variable.Value = v);
                else if (arguments == null && (global = m_Environment.Globals?.Find(name)) != null)
                    current = new LValue(() => global, null);
                else if (m_Environment.Builtins != null && m_Environment.Builtins.TryCall(name, (arguments ?? new List<Value>()).ToArray(), out builtinResult))
                    current = new LValue(() => builtinResult, null);
                else if (arguments == null && options.AutoDefineUndefinedVariables && Peek == null)
                {
                    Variable defined = m_Environment.VariableManager.Add(name, new Value());
                    current = new LValue(() => defined.Value, v => defined.Value = v);
                }
                else
                    throw new ParserException("'" + name + "' is not defined.");

                while (Accept("."))
                {
                    string member = ReadIdentifier();
                    List<Value> memberArguments = ReadArguments();
                    object target = current.GetRawValue();
                    if (target == null)
                        throw new ParserException("'" + member + "' of nothing.");
                    current = Member(target, member, memberArguments);
                }
                return current;
            }

            private static LValue Member(object target, string member, List<Value> arguments)
            {
                ObjectMetaInfo metaInfo = ObjectMetaInfoRegistry.Get(target);
                PropertyMetaInfo property = metaInfo.Properties[member];
                if (property != null && arguments == null)
                    return new LValue(() => property.GetValue(target), property.CanWrite ? (Action<Value>)(v => property.SetValue(target, v)) : null);
                MethodMetaInfo method = metaInfo.FindMethodInfo(member);
                if (method == null)
                    throw new ParserException("Object has no member '" + member + "'.");
                object[] values = (arguments ?? new List<Value>()).Select(a => a.ToObject()).ToArray();
                object result;
                try
                {
                    result = method.Invoke(target, values);
                }
                catch (TargetInvocationException exception)
                {
                    throw exception.InnerException ?? exception;
                }
                return new LValue(() => result, null);
            }

            private string ReadIdentifier()
            {
                string token = Peek;
                if (token == null || !(char.IsLetter(token[0]) || token[0] == '_'))
                    throw new ParserException("Name expected" + (token != null ? " before '" + token + "'." : " at the end."));
                m_Position++;
                return token;
            }

            private List<Value> ReadArguments()
            {
                if (!Accept("("))
                    return null;
                var arguments = new List<Value>();
                if (Accept(")"))
                    return arguments;
                do
                {
                    arguments.Add(ParseExpression());
                }
                while (Accept(","));
                Expect(")");
                return arguments;
            }

            private static bool IsNumeric(Value value)
            {
                double ignored;
                return value.IsString && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out ignored);
            }

            private static Value Number(double number)
            {
                if (number == Math.Floor(number) && Math.Abs(number) <= int.MaxValue)
                    return Value.From((int)number);
                return Value.From(number);
            }

            private static List<string> Tokenize(string text)
            {
                var tokens = new List<string>();
                int i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                    }
                    else if (c == '"')
                    {
                        var builder = new StringBuilder("\"");
                        i++;
                        while (true)
                        {
                            if (i >= text.Length)
                                throw new ParserException("Unterminated string.");
                            if (text[i] == '"')
                            {
                                if (i + 1 < text.Length && text[i + 1] == '"')
                                {
                                    builder.Append("\"\"");
                                    i += 2;
                                    continue;
                                }
                                i++;
                                break;
                            }
                            builder.Append(text[i++]);
                        }
                        tokens.Add(builder.Append('"').ToString());
                    }
                    else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]) && (tokens.Count == 0 || !IsOperand(tokens[tokens.Count - 1]))))
                    {
                        int start = i;
                        while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                            i++;
                        tokens.Add(text.Substring(start, i - start));
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        int start = i;
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                            i++;
                        tokens.Add(text.Substring(start, i - start));
                    }
                    else if ((c == '<' || c == '>') && i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')))
                    {
                        tokens.Add(text.Substring(i, 2));
                        i += 2;
                    }
                    else if ("+-*/\\&=<>().,".IndexOf(c) >= 0)
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else
                        throw new ParserException("Unexpected character '" + c + "'.");
                }
                return tokens;
            }

            private static bool IsOperand(string token)
            {
                return token == ")" || char.IsLetterOrDigit(token[0]) || token[0] == '_' || token[0] == '"';
            }
        }
    }
}
