/*
 * Contracts for global rules and the expressions they match on. A rule keeps a flat list of
 * IExpression criteria beside a FilterLogic string, and GetLogicTree returns a single IExpression
 * built for it. ILogicOperator exposes operands that are themselves expressions, so an
 * implementation can nest them. IGlobalRule and IExpression name Newtonsoft.Json converters by
 * attribute, since the serializer cannot construct an interface type on its own.
 */
using Meldator.HelperClasses.TypeConverters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Meldator.Forms.PageOptionsGlobalRules
{
  #region Interfaces
  [JsonConverter(typeof(CGlobalRuleSerializer))]
  public interface IGlobalRule
  {
    string Name { get; set; }
    string Description { get; set; }
    string FileName { get; set; }
    string FilterLogic { get; set; }
    bool Enabled { get; set; }
    bool StopProcessing { get; set; }
    bool JsonPropertiesChanged { get; set; }
    string DisplayName { get; }
    bool ConfigChanged { get; set; }

    List<IExpression> MatchingCriteria { get; set; }

    CGlobalRulesPanelConfig Config { get; set; }

    IExpression GetLogicTree();
  }

  [JsonConverter(typeof(CExpressionSerializer))]
  public interface IExpression
  {
    string Type { get; }
  }

  public interface ILogicOperator
  {
    List<IExpression> Operands { get; }
  }

  public interface IMatchingCriterion
  {
    string Name { get; }
  }

  public interface IMatchingCriterionText
  {
    string Text { get; set; }
    string Matcher { get; set; }
    bool CaseSensitive { get; set; }
  }

  /// <summary>
  /// Row, Column and Length are plain ints; no range is enforced at this level.
  /// </summary>
  public interface IMatchingCriterionPosition
  {
    int Row { get; set; }
    int Column { get; set; }
    int Length { get; set; }
  }
  #endregion
}
