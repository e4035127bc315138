/*
 * Extends OpResult with a Unit payload, which starts as a new Unit, and sets the inherited
 * operType when given one.
 */
namespace FennoRix.Entity
{
    public class UnitOpResult : OpResult  
    {
        private Unit myUnit = new Unit();

        public UnitOpResult(OPER_TYPE operType)
        {
            this.operType = operType;
        }

        public UnitOpResult()
        { }

        public Unit MyUnit
        {
            get { return myUnit; }
            set { myUnit = value; }
        }
    }
}
