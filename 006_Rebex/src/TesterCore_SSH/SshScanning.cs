/*
 * Probes SSH servers with the Rebex Ssh client. scanSsh runs a named set of commands and returns
 * their outputs by name. scanDrac sends "smclp" and "show system1" through a virtual terminal and
 * returns the text it reads back. testSshAlgorithms calls testAlgorithms with many
 * encryption-algorithm lists to see which ones the server accepts. Each public method reports
 * failures as text in its result rather than throwing; all but scanDrac's no-password early return
 * dispose their own Ssh object in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rebex.Net;
using Rebex.TerminalEmulation;


namespace TesterCore_SSH
{
    public class SshScanning
    {
        /// <summary>
        /// Collects Rebex log output as one string. Each message becomes a tab-indented line, and
        /// Total starts with a line break so the log begins on its own line.
        /// </summary>
        private class DebugLogger : Rebex.LogWriterBase
        {
            public string Total { get; private set; }

            public DebugLogger()
            {
                Total = "\r\n";
            }

            protected override void WriteMessage(string message)
            {
                Total += "\t" + message + "\r\n";
            }
        }

        /// <summary>
        /// Connects, records the server identification, logs in with the password, and runs each
        /// command in sshCommandos, storing its output under the command's key. Without a password
        /// it never logs in and returns only the server identification and an Error entry.
        /// Per-command failures and empty outputs are reported only in debugMode; connection or
        /// login failures go to Error.
        /// </summary>
        public static Dictionary<string, string> scanSsh(string hostname, Dictionary<string, string> sshCommandos, string login, String password, int port, int timeout, bool debugMode = false)
        {
            Ssh MyShell = new Ssh();

            Dictionary<string, string> res = new Dictionary<string, string>();
            DebugLogger logger = new DebugLogger();

            try
            {
                if (debugMode)
                {
                    MyShell.LogWriter = logger;
                }
                MyShell.Timeout = timeout;
                MyShell.Connect(hostname, port);
                res["SSH server"] = MyShell.Session.ServerIdentification;
                if (!string.IsNullOrWhiteSpace(password))
                {
                    MyShell.Login(login, password);
                    foreach (KeyValuePair<string, string> kp in sshCommandos)
                    {
                        try
                        {
                            string command = kp.Value;
                            // Every "<sudopass>" in a command is replaced by the login password
                            // before it runs.
                            command = command.Replace("<sudopass>", password);
                            string str = MyShell.RunCommand(command);
                            if (!string.IsNullOrWhiteSpace(str))
                            {
                                // Leading and trailing newlines are removed, and a multi-line
                                // result is moved onto indented lines, e.g. "a\nb" becomes
                                // "\n\ta\n\tb".
                                str = str.Trim('\n');
                                if (str.Contains('\n'))
                                    str = "\n\t" + str.Replace("\n", "\n\t");
                                res[kp.Key] = str;
                            }
                            else if (debugMode)
                            {
                                res[kp.Key] = "No result";
                            }
                        }
                        catch (SshException ssherr)
                        {
                            // Each command has its own try, so one failure does not stop the rest.
                            if (debugMode)
                            {
                                res[kp.Key] = ssherr.Message;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (debugMode)
                            {
                                res[kp.Key] = ex.Message;
                            }
                        }

                    }
                }
                else
                {
                    res["Error"] = "No password";
                }
            }
            catch (SshException err)
            {
                res["Error"] = err.Message;
            }
            catch (Exception ex)
            {
                res["Error"] = ex.Message;
            }
            finally
            {
                MyShell.Dispose();
            }
            if (debugMode)
            {
                res["Debug log"] = logger.Total;
            }
            return res;
        }

        /// <summary>
        /// Logs in and returns everything received until the terminal stops reporting new data or
        /// the 60-second budget runs out, minus the text after the last line break. Errors come
        /// back as text starting with "Error: ".
        /// </summary>
        public static String scanDrac(string hostname, string login, string password)
        {
            Ssh MyShell = new Ssh();
            if (string.IsNullOrWhiteSpace(password)) { return "No password"; }
            try
            {
                MyShell.Timeout = 60000;
                MyShell.Connect(hostname);
                MyShell.Login(login, password);

                using (VirtualTerminal term = MyShell.StartVirtualTerminal())
                {
                    //  timeout
                    int msTimeout = 60000;

                    int tsStart;

                    //  send commands
                    term.SendToServer("smclp\nshow system1\n");

                    //  process until no more data is received
                    tsStart = Environment.TickCount;
                    string result = string.Empty;
                    // msTimeout shrinks by the time spent in each round, so the whole read shares
                    // one 60000 ms budget; e.g. after 1500 ms the next wait is at most 58500 ms.
                    while (TerminalState.DataReceived == term.Process(msTimeout))
                    {
                        //  append data
                        result += term.ReceivedData;

                        //  remaining timeout
                        msTimeout -= Environment.TickCount - tsStart;
                        tsStart = Environment.TickCount;
                        if (msTimeout <= 0) break;
                    }
                    //  strip last line (prompt? or just newline?)
                    int pos = result.LastIndexOf('\n');
                    // The cut happens only when a line break exists past position 0; otherwise the
                    // result is returned whole.
                    if (pos > 0) result = result.Substring(0, pos);
                    return result;
                }

            }
            catch (Exception err1)
            {
                return "Error: " + err1.Message;
            }
            finally
            {
                MyShell.Dispose();
            }
        }

        /// <summary>
        /// Opens one connection per algorithm set: null (labelled default), then prefixes of the
        /// 20-name list, then each name alone, 31 connections in total. Each attempt's result
        /// dictionary is added in that order.
        /// </summary>
        public static List<Dictionary<string, string>> testSshAlgorithms(
            string hostname,
            string login,
            string password,
            int timeout)
        {
            List<string> algorithms = new List<string>(new[]{
                "aes256-ctr", "aes192-ctr", "aes128-ctr", "aes256-cbc", "aes192-cbc", "aes128-cbc",
                "3des-ctr", "3des-cbc",
                "twofish256-ctr", "twofish192-ctr", "twofish128-ctr", "twofish256-cbc", "twofish192-cbc", "twofish128-cbc", "twofish-cbc",
                "blowfish-ctr", "blowfish-cbc",
                "arcfour256", "arcfour128", "arcfour"
            });

            List<Dictionary<string, string>> res = new List<Dictionary<string, string>>();

            //0				-> default
            res.Add(testAlgorithms(null, hostname, login, password, timeout));

            //Shorter and shorter prefixes of the list
            for (int limit = algorithms.Count(); limit > 1; limit -= 2)
            {
                // limit runs 20, 18, ..., 2 and each range takes limit - 1 names, so the prefixes
                // hold 19, 17, ..., 1 entries.
                res.Add(testAlgorithms(algorithms.GetRange(0, limit - 1), hostname, login, password, timeout));
            }

            //Each one alone
            foreach (string a in algorithms)
            {
                res.Add(testAlgorithms(new[] { a }.ToList(), hostname, login, password, timeout));
            }


            return res;
        }


        /// <summary>
        /// Restricts encryption to the given algorithms (null is passed through), connects, logs
        /// in, and runs uname in a shell to show the session works. The server identification is
        /// recorded before login, so it is present even when login fails. Errors go to Error, and
        /// for SshException the Data["ProtocolCode"] entry goes to Errorcode, as an empty string
        /// when absent.
        /// </summary>
        public static Dictionary<string, string> testAlgorithms(
            List<string> algorithms,
            string hostname,
            string login,
            String password,
            int timeout)
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            Ssh MyShell = new Ssh();

            try
            {
                res["Alghorithms"] = algorithms == null ? "default" : string.Join(", ", algorithms);

                MyShell.Settings.SshParameters.SetEncryptionAlgorithms(algorithms == null ? null : algorithms.ToArray());

                MyShell.Timeout = timeout;
                MyShell.Connect(hostname);
                res["SSH server"] = MyShell.Session.ServerIdentification;
                MyShell.Login(login, password);
                Shell sh = MyShell.StartShell(ShellMode.WellKnownShell);
                sh.Encoding = Encoding.UTF8;
                sh.SendCommand("uname");
                res["uname"] = sh.ReadAll().Trim();
            }
            catch (Rebex.Net.SshException err)
            {
                res["Error"] = err.Message;

                res["Errorcode"] = Convert.ToString(err.Data["ProtocolCode"]);
            }
            catch (Exception err)
            {
                res["Error"] = err.Message;
            }
            finally
            {
                MyShell.Dispose();
            }


            return res;
        }
    }
}
