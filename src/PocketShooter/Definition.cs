using System;

namespace PocketShooter
{
    /// <summary>
    /// One row of a definition table: the columns id and name, and the parse errors of the row.
    /// </summary>
    [Serializable]
    public class Definition : IDefinition
    {
        public string id;
        public string name;

        [ErrorLog]
        protected string parseErrorLog;

        public string ID()
        {
            return id;
        }

        public string ItemName()
        {
            return name;
        }

        public string ParseErrorLog()
        {
            return parseErrorLog;
        }

        /// <summary>
        /// A shallow copy: registries clone a row before changing it, for example to set a level.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public virtual bool IsTest
        {
            get { return false; }
        }
    }
}
