using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Data structure containing default values for the ports.
    /// </summary>
    [Serializable]
    public struct JalderiaDefaultSettings
    {
        /// <summary>
        /// Data field - default web server port.
        /// </summary>
        public int port;

        /// <summary>
        /// Data field - default port for component intercommunication.
        /// </summary>
        public int portIc;

        /// <summary>
        /// Data field - default port for component intercommunication.
        /// </summary>
        public int portTr;
    };
}
