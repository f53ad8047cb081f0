/*
 * Holds eight values as plain get/set properties over private fields, with no checks or logic
 * linking them.
 */
namespace OptinManagerWeb.Classes
{
    public class BVResponse
    {
        private string _Address;
        private string _Account;
        private string _Domain;
        private string _Status;
        /// <summary>
        /// Kept as a string, not a bool, so callers compare its text instead of testing a flag.
        /// </summary>
        private string _Connected;
        /// <summary>
        /// Unset bool fields read as false, so an object never assigned these reports false for
        /// both.
        /// </summary>
        private bool _Dsiposable;
        private bool _Role_Address;
        /// <summary>
        /// Left unset, this reads 0.
        /// </summary>
        private float _Duration;

        /// <summary>
        /// Each setter stores its value unchanged, so the string properties may hold null.
        /// </summary>
        public string Address
        {
            get { return this._Address; }
            set { this._Address = value; }
        }

        public string Account
        {
            get { return this._Account; }
            set { this._Account = value; }
        }

        public string Domain
        {
            get { return this._Domain; }
            set { this._Domain = value; }
        }

        public string Status
        {
            get { return this._Status; }
            set { this._Status = value; }
        }

        public string Connected
        {
            get { return this._Connected; }
            set { this._Connected = value; }
        }

        public bool Dsiposable
        {
            get { return this._Dsiposable; }
            set { this._Dsiposable = value; }
        }

        public bool Role_Address
        {
            get { return this._Role_Address; }
            set { this._Role_Address = value; }
        }

        public float Duration
        {
            get { return this._Duration; }
            set { this._Duration = value; }
        }
    }
}
