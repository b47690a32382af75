// Stand-in for ExtendedAppUtil, OptionSpec and Log of VMware's vSphere SDK sample library AppUtil:
// keeps the --url/--username/--password options and the connection, with only the members that
// 008_esx, 009_RegisterPlugin and 024_ZENRATECUtilVSphere call.
using System;
using System.Collections;
using System.Net;

namespace AppUtil
{
    public class OptionSpec
    {
        public string optionName;
        public string optionType;
        public int optionRequired;
        public string optionDesc;
        public string optionDefault;

        public OptionSpec(string name, string type, int required, string desc, string def)
        {
            optionName = name;
            optionType = type;
            optionRequired = required;
            optionDesc = desc;
            optionDefault = def;
        }
    }

    public class Log
    {
        public bool silent = true;

        public void LogLine(string line)
        {
            if (!silent)
            {
                Console.Error.WriteLine(line);
            }
        }
    }

    public class ExtendedAppUtil
    {
        public SvcConnectionV25 _connection = new SvcConnectionV25();
        public Log log = new Log();
        private Hashtable _options = new Hashtable();
        private ServiceUtilV25 _util;

        public static ExtendedAppUtil initialize(string name, string[] args)
        {
            return initialize(name, null, args);
        }

        /// <summary>Reads "--option value" pairs; other arguments are left to the program.</summary>
        public static ExtendedAppUtil initialize(string name, OptionSpec[] userOptions, string[] args)
        {
            Hashtable options = new Hashtable();
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i].StartsWith("--"))
                {
                    options[args[i].Substring(2)] = args[++i];
                }
            }
            return initialize(name, userOptions, options);
        }

        public static ExtendedAppUtil initialize(string name, OptionSpec[] userOptions, Hashtable optsEntered)
        {
            ExtendedAppUtil cb = new ExtendedAppUtil();
            cb._options = optsEntered;
            cb._util = new ServiceUtilV25(cb._connection);
            return cb;
        }

        public string get_option(string key)
        {
            return (string)_options[key];
        }

        public string getServiceUrl()
        {
            return get_option("url");
        }

        public void connect()
        {
            try
            {
                connectWithoutException();
            }
            catch (Exception e)
            {
                log.LogLine("Connect failed: " + e.Message);
                throw;
            }
        }

        /// <summary>Connects without logging a failure; the exception goes to the caller.</summary>
        public void connectWithoutException()
        {
            _connection.Connect(getServiceUrl(), get_option("username"), get_option("password"));
        }

        /// <summary>Reuses the session of the given cookie instead of logging in.</summary>
        public void connect(Cookie sessionCookie)
        {
            _connection.Connect(getServiceUrl(), sessionCookie);
        }

        public void disConnect()
        {
            _connection.Disconnect();
        }

        public SvcConnectionV25 getServiceConnectionV25()
        {
            return _connection;
        }

        public ServiceUtilV25 getServiceUtilV25()
        {
            return _util;
        }
    }
}
