/*
 * A logic operator whose type is set to "NOT" in both constructors, with operands either left
 * unset or given.
 */
using System.Collections.Generic;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CNotLogicOperator : CLogicOperator
    {
        public CNotLogicOperator()
            : base()
        {
            m_sType = "NOT";
        }

        public CNotLogicOperator(List<IExpression> Operands)
            : base(Operands)
        {
            m_sType = "NOT";
        }
    }
}
