/*
 * Adds an Idea payload to the operation result; each instance starts with its own empty Idea and
 * an optional operation type.
 */
using FennoRix.Entity;
namespace FennoRix.Entity
{
    public class IdeaOpResult :OpResult
    {
        Idea myIdea = new Idea();

        public Idea MyIdea
        {
            get { return myIdea; }
            set { myIdea = value; }
        }

        public IdeaOpResult(OPER_TYPE operType)
        {
            this.operType = operType;
        }


        public IdeaOpResult()
        {
        }
    }
}
