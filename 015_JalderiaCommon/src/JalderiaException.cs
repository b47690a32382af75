using System;
using System.Reflection;

namespace Jalderia.Common
{
    /// <summary>
    /// Represents the exception, which may be thrown during the JALDERIA software work cycle
    /// </summary>
    /// <include file='doc/@errorIds.xml' path='Errors/Error[@class="Jalderia.Common.Errors"]' />
    [Serializable]
    public class JalderiaException : ApplicationException
    {
        /// <summary>
        /// JALDERIA error Id, using this exception
        /// </summary>
        JalderiaErrorId errorId = JalderiaErrorId.GeneralError;

        /// <summary>
        /// Creates new instance of the exception with ErrorId set to GeneralError
        /// </summary>
        public JalderiaException()
            : base()
        {

        }

        /// <summary>
        /// Creates new instance of the JalderiaExeption with the JALDERIA error Id, specified and
        /// parameters of the message, if any are required within the english error message
        /// </summary>
        /// <param name="errorId">JALDERIA error Id</param>
        /// <param name="parameters">Values of parameters, used within the english error message</param>
        public JalderiaException( JalderiaErrorId errorId, params Object[] parameters )
            : base( FormatMessage( errorId, parameters ) )
        {
            // This is set after the base constructor has already built the message from the same
            // errorId.
            this.errorId = errorId;
        }

        /// <summary>
        /// Creates new instance of the exception with ErrorId set to GeneralError
        /// with the message parameter set to the message, passed as a parameter
        /// </summary>
        /// <param name="message">Custom message, explaining the exception</param>
        public JalderiaException( String message )
            : this( JalderiaErrorId.GeneralError, message )
        {
        }

        /// <summary>
        /// Creates new instance of the exception with ErrorId set to GeneralError
        /// with the message parameter set to the exception, passed as a parameter
        /// </summary>
        /// <param name="e">Exception, which message should be passed to the JalderiaException</param>
        /// <remarks>The type of the exception, passed as a parameter will be ignored</remarks>
        public JalderiaException( Exception e )
            : this( e.ToString() )
        {
        }

        /// <summary>
        /// Creates new instance of the exception with the serialized data, accessed
        /// through the SerializationInfo and StreamingContext classes
        /// </summary>
        /// <param name="info">The SerializationInfo that holds all the information, required to serialize 
        /// or deserialize the JalderiaException object</param>
        /// <param name="context">Represents the source and destination of a given serialized stream 
        /// and provides an additional caller-defined context</param>
        protected JalderiaException( System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context )
            : base( info, context )
        {
            errorId = (JalderiaErrorId)info.GetValue( "ErrorId", typeof( JalderiaErrorId ) );
        }

        /// <summary>
        /// Stores the exception data, including the JALDERIA error Id, into the SerializationInfo
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data</param>
        /// <param name="context">The contextual information about the source or destination</param>
        public override void GetObjectData( System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context )
        {
            base.GetObjectData( info, context );
            info.AddValue( "ErrorId", errorId );
        }

        private static string FormatMessage( JalderiaErrorId errorID, params Object[] parameters )
        {
            string s = string.Empty;
            try
            {
                // The errors assembly is found by name at run time, so it needs no compile-time
                // reference. It must be loadable whenever an exception is built, or the fallback
                // text below is used.
                string classname = "Jalderia.Common.JalderiaErrors";
                string localresourcedllname = "Jalderia.Common.Errors";
                Assembly asm = Assembly.Load( localresourcedllname );
                // Passing true makes a missing type throw here, straight into the catch.
                Type WLRType = asm.GetType( classname, true );
                string errormsg = (string)WLRType.InvokeMember( "GetLocalizedErrorString",
                    BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                    null,
                    null,
                    new object[] { errorID } );
                // A params call with no extra arguments passes an empty array, not null, so
                // String.Format still runs. A placeholder without a matching argument then throws
                // and lands in the catch. The string constructor passes its message here as the
                // only argument, so that message appears only if the GeneralError text has a
                // placeholder for it.
                s = parameters != null ? String.Format( errormsg, parameters ) : errormsg;
            }
            catch (Exception e)
            {
                // Any failure in lookup, invocation or formatting becomes this text, so it does
                // not escape the constructor. An exception thrown inside GetLocalizedErrorString
                // arrives wrapped in TargetInvocationException, and that is the type name
                // reported.
                s = String.Format( "cannot build error message, the exception occurs, type = {0}, message = {1}", 
                    e.GetType().Name, e.Message );
            }
            return s;
        }

        /// <summary>
        /// JALDERIA error identificator, using with the currently invoking exception instance
        /// </summary>
        public JalderiaErrorId ErrorId
        {
            get
            {
                return errorId;
            }
        }
    }
}
