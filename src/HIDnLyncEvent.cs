/*
 * Holds one event as a plain record: a name, the time it occurred and a state string, each kept in
 * a private field behind a get/set property.
 */
using System;

namespace HIDnLync2013
{
    public class HIDnLyncEvent
    {
        private string eName;
        public string Name
        {
            get { return eName; }
            set { eName = value; }
        }

        private DateTime eOccurred;
        public DateTime Occurred
        {
            get { return eOccurred; }
            set { eOccurred = value; }
        }

        private string eState;
        public string State
        {
            get { return eState; }
            set { eState = value; }
        }

        /// <summary>
        /// Returns the base object hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
