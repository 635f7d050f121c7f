/*
 * One global rule holds a name, a description, an XML file name, a filter logic word, enabled and
 * stop-processing flags, and an ordered list of expressions that serve as its matching criteria.
 * The index-based methods ignore positions outside the list. GetLogicTree combines the criteria
 * into a single expression according to the filter logic. Two change flags put an asterisk in
 * front of DisplayName; they are public and are set here when the file name is recomputed from the
 * rule name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Meldator.HelperClasses.CustomPropertyAttributes;
using Newtonsoft.Json.Linq;
using Meldator.HelperClasses;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public partial class CGlobalRule : IGlobalRule
    {
        #region Private Members
        private string m_sName;
        private string m_sDescription;
        private string m_sFileName;
        private string m_sFilterLogic;
        private bool m_bEnabled;
        private bool m_bStopProcessing;
        private List<IExpression> m_MatchingCriteria;
        #endregion

        #region Constructors
        /// <summary>
        /// A new rule starts disabled, with every text empty, no criteria and both change flags
        /// false. Empty filter logic later combines as OR.
        /// </summary>
        public CGlobalRule()
        {
            // Set things upon creation
            m_bEnabled = false;
            m_bStopProcessing = false;
            m_MatchingCriteria = new List<IExpression>();

            m_sName = string.Empty;
            m_sDescription = string.Empty;
            m_sFileName = string.Empty;
            m_sFilterLogic = string.Empty;

            JsonPropertiesChanged = false;
            ConfigChanged = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Both indices are checked against the count before anything is removed. For example,
        /// moving 0 to 2 in [A,B,C,D] removes A to give [B,C,D], then inserts it to give [B,C,A,D].
        /// The selection follows the moved item.
        /// </summary>
        public void MoveMatchingCriterion(int nOriginalIndex, int nNewIndex)
        {
            if (!IsIndexInBounds(nOriginalIndex)) return;

            if (!IsIndexInBounds(nNewIndex)) return;

            var cTmp = m_MatchingCriteria[nOriginalIndex];
            m_MatchingCriteria.RemoveAt(nOriginalIndex);
            m_MatchingCriteria.Insert(nNewIndex, cTmp);

            SelectedCriterionIndex = nNewIndex;
        }
        /// <summary>
        /// A null or empty index list does nothing. Indices that are out of range or repeated do no
        /// harm, because the removal only tests each existing position for membership.
        /// </summary>
        public void DeleteMatchingCriteriaAt(List<int> IndicesToDelete)
        {
            if (IndicesToDelete == null
                || IndicesToDelete.Count == 0)
                return;

            RemoveCriteriaFromList(IndicesToDelete);
        }
        /// <summary>
        /// An out-of-range index returns a CNullMatchingCriterion with an empty type rather than
        /// null. An in-range entry that is not a CMatchingCriterion, such as a logic operator,
        /// comes back as null from the as-cast.
        /// </summary>
        public CMatchingCriterion GetMatchingCriterionAt(int nIndex)
        {
            if (!IsIndexInBounds(nIndex))
                return new CNullMatchingCriterion();

            // use as for safe-casting
            return m_MatchingCriteria[nIndex] as CMatchingCriterion;
        }

        /// <summary>
        /// No criteria gives null. A single criterion is returned on its own whatever the logic
        /// says. Two or more are wrapped in an operator that stores this same list instance.
        /// Deletion swaps in a new list, so a tree built before a deletion keeps the old entries.
        /// </summary>
        public IExpression GetLogicTree()
        {
            if (m_MatchingCriteria.Count == 0)
                return null;

            if (m_MatchingCriteria.Count == 1)
                return m_MatchingCriteria[0];

            IExpression LogicOperator;
            // Only the exact words "OR" and "AND" are matched here; every other value goes to
            // HandleCustomFilterLogic.
            switch(m_sFilterLogic)
            {
                case "OR":
                    {
                        LogicOperator = new COrLogicOperator(m_MatchingCriteria);
                        break;
                    }

                case "AND":
                    {
                        LogicOperator = new CAndLogicOperator(m_MatchingCriteria);
                        break;
                    }

                default:
                    {
                        LogicOperator = HandleCustomFilterLogic();
                        break;
                    }
            }

            return LogicOperator;
            
        }

        /// <summary>
        /// Filter logic other than exactly "OR" or "AND": "and" in another case still combines
        /// with AND; anything else, empty included, falls back to OR, the logic new rules start
        /// with.
        /// </summary>
        private IExpression HandleCustomFilterLogic()
        {
            if (string.Equals(m_sFilterLogic, "AND", StringComparison.OrdinalIgnoreCase))
            {
                return new CAndLogicOperator(m_MatchingCriteria);
            }
            return new COrLogicOperator(m_MatchingCriteria);
        }

        /// <summary>
        /// Only spaces are replaced, so a rule named "My Rule" gets "My_Rule.xml". When the result
        /// equals the current file name, the flags are left untouched.
        /// </summary>
        public void UpdateFileNameFromRuleName()
        {
            string sNewFileName = m_sName.Replace(' ', '_') + ".xml";

            // no need to update
            if (sNewFileName == m_sFileName)
                return;

            // Setting both flags marks the rule as changed in DisplayName.
            // CGlobalRulesList.UpdateRuleFileName sees the new name and queues the old file for
            // deletion.
            m_sFileName = sNewFileName;
            ConfigChanged = true;
            JsonPropertiesChanged = true;
        }
        #endregion

        #region Private Methods
        private bool IsIndexInBounds(int nIdx)
        {
            return nIdx >= 0 && nIdx < m_MatchingCriteria.Count;
        }

        /// <summary>
        /// Indices refer to positions before the deletion, so deleting [1,3] from [A,B,C,D,E]
        /// leaves [A,C,E]. The field is then pointed at the new list.
        /// </summary>
        private void RemoveCriteriaFromList(List<int> IndicesToDelete)
        {
            List<IExpression> NewCriteria = new List<IExpression>();

            for (int i = 0; i < m_MatchingCriteria.Count; i++)
            {
                if (IndicesToDelete.Contains(i))
                    continue;

                NewCriteria.Add(m_MatchingCriteria[i]);
            }

            m_MatchingCriteria = NewCriteria;
        }
        #endregion

        #region Public Accessors

        [NestedProperty("properties")]
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                // A rule named "Main" with either flag set displays as "*Main".
                return (JsonPropertiesChanged || ConfigChanged ? "*" : "") + Name;
            }
        }

        public string Description
        {
            get { return m_sDescription; }
            set { m_sDescription = value; }
        }

        [JsonProperty(PropertyName = "file")]
        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        [JsonProperty(PropertyName = "filterLogic")]
        public string FilterLogic
        {
            get { return m_sFilterLogic; }
            set { m_sFilterLogic = value; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        [NestedProperty("properties")]
        [JsonProperty(PropertyName = "stopProcessing")]
        public bool StopProcessing
        {
            get { return m_bStopProcessing; }
            set { m_bStopProcessing = value; }
        }

        /// <summary>
        /// The getter hands out the live list, so changes a caller makes to it change the rule
        /// directly.
        /// </summary>
        [NestedProperty("properties")]
        [JsonProperty(PropertyName = "expression")]
        public List<IExpression> MatchingCriteria
        {
            get { return m_MatchingCriteria; }
            set { m_MatchingCriteria = value; }
        }

        [JsonIgnore]
        public CGlobalRulesPanelConfig Config { get; set; }

        [JsonIgnore]
        public bool JsonPropertiesChanged { get; set; }

        [JsonIgnore]
        public bool ConfigChanged { get; set; }

        /// <summary>
        /// Only MoveMatchingCriterion sets this here; deleting criteria does not adjust it.
        /// </summary>
        [JsonIgnore]
        public int SelectedCriterionIndex { get; set; }
        #endregion
    }
}
