/*
 * Holds a message reported during initialization; unlike the other event data types, it does not
 * derive from EventArgs.
 */
namespace ZennoNor.Gallalix
{
    public class InitializingEventArgs
    {
        private string _eventMessage;

        public InitializingEventArgs(string message)
        {
            this._eventMessage = message;
        }

        public string Message 
        {
            get 
            {
                // A null message is returned as an empty string, so readers never see null.
                if( this._eventMessage == null ) return string.Empty;

                return this._eventMessage;
            }
        }
    }
}
