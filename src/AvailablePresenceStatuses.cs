using System;

namespace HIDnLync2013
{
    /// <summary>
    /// One status offered in the Setup dialog's status boxes: its Id (stored as NewState), a
    /// colour name and the text shown.
    /// </summary>
    public class AvailablePresenceStatuses
    {
        private string pId;
        public string Id
        {
            get { return pId; }
            set { pId = value; }
        }

        private string pColour;
        public string Colour
        {
            get { return pColour; }
            set { pColour = value; }
        }

        private string pName;
        public string Name
        {
            get { return pName; }
            set { pName = value; }
        }

        public AvailablePresenceStatuses(string id, string colour, string name)
        {
            pId = id;
            pColour = colour;
            pName = name;
        }

        /// <summary>
        /// The status boxes show each item's ToString(), so this gives the name.
        /// </summary>
        public override string ToString()
        {
            return pName;
        }
    }
}
