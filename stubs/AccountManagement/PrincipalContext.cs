// Stands in for System.DirectoryServices.AccountManagement's PrincipalContext (with ContextType,
// ContextOptions and PrincipalServerDownException): the sign-in check against the local machine's
// accounts or a domain's directory. No directory or Windows account store runs on these machines,
// so a check reports the server down, as a domain that cannot be contacted does.
namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1
    }

    [Flags]
    public enum ContextOptions
    {
        Negotiate = 1
    }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message)
            : base(message)
        {
        }
    }

    public class PrincipalContext
    {
        private readonly string name;

        public PrincipalContext(ContextType contextType)
            : this(contextType, Environment.MachineName)
        {
        }

        public PrincipalContext(ContextType contextType, string name)
        {
            this.name = name;
        }

        public bool ValidateCredentials(string userName, string password)
        {
            return ValidateCredentials(userName, password, ContextOptions.Negotiate);
        }

        public bool ValidateCredentials(string userName, string password, ContextOptions options)
        {
            throw new PrincipalServerDownException("The server could not be contacted. (" + name + ")");
        }
    }
}
