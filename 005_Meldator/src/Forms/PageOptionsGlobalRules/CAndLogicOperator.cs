/*
 * Logic operator whose type string is "AND", built either empty or around a given list of
 * operands.
 */
using System.Collections.Generic;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CAndLogicOperator : CLogicOperator
    {
        public CAndLogicOperator()
        {
            m_sType = "AND";
        }

        public CAndLogicOperator(List<IExpression> Operands) : base(Operands)
        {
            m_sType = "AND";
        }
    }
}
