using System;

namespace CyviMex
{
    /// <summary>
    /// Holds an id and a display name for one spinner entry.
    /// </summary>
    public class PIMSpinner
    {
        private string PIMName;
        private string PIMVal;

        public PIMSpinner(string id, string name)
        {
            // PIMName holds the id and PIMVal holds the name, whatever the field names suggest.
            PIMName = id;
            PIMVal = name;
        }

        //getId method returns the ID part of the PIMSpinner object
        public string getId()
        {
            return PIMName;
        }//getId

        //method to set the ID of the PIMSpinner
        public void setId(string id)
        {
            PIMName = id;
        }//setId

        //getName() method returns the PIMSpinner object's description
        public String getName()
        {
            return PIMVal;
        }//getname

        //sets the PIMSpinner object's description
        public void setName(string name)
        {
            PIMVal = name;
        }

        // the toString method returns the description
        public String toString()
        {
            return PIMVal;
        }//toString

        public override string ToString()
        {
            return toString();
        }//ToString

        /**returns true if this object is the same as
         * the incoming object
         */
        public bool equals(Object obj)
        {
            if (obj != null && obj.GetType() == typeof(PIMSpinner))
            {
                PIMSpinner p = (PIMSpinner)obj;
                // Throws if p's name is null; the ids are compared as strings by value.
                if ((p.getName().Equals(PIMVal)) && (p.getId() == PIMName))
                {//check both desc and ID both
                    return true;
                }//if
            }//if
            return false;
        }//equals
    }
}
