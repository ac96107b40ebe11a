/*
 * Holds one database command parameter: its SQL parameter name and the event property key used to
 * fill it.
 */
namespace DataBaseAccess
{
    public class DBParameter
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Layout;

        public string Layout
        {
            get { return _Layout; }
            set { _Layout = value; }
        }
    }
}
