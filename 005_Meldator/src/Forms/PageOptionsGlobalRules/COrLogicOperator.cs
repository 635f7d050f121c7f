/*
 * A logic operator whose type is set to "OR" in both constructors; GetLogicTree builds it for OR,
 * non-AND or empty filter logic.
 */
using System.Collections.Generic;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class COrLogicOperator : CLogicOperator
    {
        public COrLogicOperator() 
            : base()
        {
            m_sType = "OR";
        }

        public COrLogicOperator(List<IExpression> Operands) 
            : base (Operands)
        {
            m_sType = "OR";
        }
    }
}
