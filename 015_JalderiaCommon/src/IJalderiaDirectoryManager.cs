using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality used to manage computers in JALDERIA directory.
    /// </summary>
    public interface IJalderiaDirectoryManager
    {
        #region Interface IJalderiaDirectoryManager Members

        /// <summary>
        /// Register new computer and fill in unique identification fields.
        /// </summary>
        /// <param name="computerInfo">Computer registration information.</param>
        void AddComputer(ref JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Attach operational data to the registered computer.
        /// </summary>
        /// <param name="computerInfo">Computer's operational data.</param>
        bool UpdateComputer(ref JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Get data about registered computer.
        /// </summary>
        /// <param name="computerInfo">Computer's operational data.</param>
        /// <returns>True on success. False if NOT FOUND.</returns>
        bool GetComputer(ref JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Get data about local root computer.
        /// </summary>
        /// <param name="computerInfo">Computer's operational data.</param>
        /// <returns>True on success. False if NOT FOUND.</returns>
        bool GetLocalComputer(out JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Get data about admin computer.
        /// </summary>
        /// <param name="computerInfo">Computer's operational data.</param>
        /// <returns>True on success. False if NOT FOUND.</returns>
        bool GetAdminComputer(out JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Get default settings of JALDERIA installation.
        /// </summary>
        /// <param name="defaultSettings">Default settings of JALDERIA installation.</param>
        void GetDefaultSettings(out JalderiaDefaultSettings defaultSettings);

        /// <summary>
        /// Remove computer from directory.
        /// </summary>
        /// <param name="computerId">Identifier of the computer being deleted.</param>
        /// <param name="uninstall">If set, command product to uninstall.</param>
        void RemoveComputer(Guid computerId, bool uninstall = true);

        /// <summary>
        /// Enum registered computers.
        /// </summary>
        /// <returns>List of computers.</returns>
        List<JalderiaComputerInfo> EnumComputers();

        /// <summary>
        /// Enum registered computers with criteria.
        /// </summary>
        IList<JalderiaComputerInfo> EnumComputers(JalderiaSearchFilter[] filters, JalderiaSearchOrder[] orders);

        /// <summary>
        /// Enum registered computers with criteria.
        /// </summary>
        List<JalderiaComputerInfo> EnumComputers(string filters, string orders);

        /// <summary>
        /// Identify computer being registered at the first time.
        /// </summary>
        /// <param name="computerInfo">Computer information.</param>
        void IdentifyComputer(ref JalderiaComputerInfo computerInfo);

        /// <summary>
        /// Get component manager to access to computer components.
        /// </summary>
        /// <param name="computerId">Identifier of the computer to get component manager for.</param>
        IJalderiaComponentManager GetComponentManager(Guid computerId);

        /// <summary>
        /// Set computer state flags and return previous flags.
        /// </summary>
        /// <param name="computerId">Computer identifier.</param>
        /// <param name="stateMask">State mask combined of constants.</param>
        /// <param name="clear">Indicates whether the specified flags should be set or cleared.</param>
        /// <returns>Returns value of JALDERIA computer state flags before operation.</returns>
        JalderiaComputerState SetComputerState(Guid computerId, JalderiaComputerState stateMask, bool clear);

        /// <summary>
        /// Get access to Active Directory navigation.
        /// </summary>
        /// <param name="domain">Active Directory domain name.</param>
        /// <param name="username">Username to authenticate to Active Directory.</param>
        /// <param name="password">User password to authenticate to Active Directory.</param>
        IJalderiaDomainNavigator GetDomainNavigator(string domain, string username, string password);

        /// <summary>
        /// Get access to network navigation.
        /// </summary>
        IJalderiaNetworkNavigator GetNetworkNavigator();
        #endregion
    }
}
