using System;

namespace Jalderia.Common
{
    // Specifies JALDERIA error identifier.
    public enum JalderiaErrorId
    {

        // ComputerNotMember - Computer is not member of Management Console infrastructure.
        ComputerNotMember = 1,

        // AdminServerRoleRequired - Specified operation requires AdminServer role.
        AdminServerRoleRequired,

        // AdminServerRoleCannotChanged - AdminServer role cannot be changed manually.
        AdminServerRoleCannotChanged,

        // PolicyNotFound - Policy not found in Directory.
        PolicyNotFound,

        // PolicyRuleNotFound - Policy rule not found in Directory.
        PolicyRuleNotFound,

        // StorageNotFound - Storage not found in Directory.
        StorageNotFound,

        // ComputerNotFound - Computer not found in Directory.
        ComputerNotFound,

        // CannotRemoveAdminServer - It is not allowed to remove administration server record from Directory.
        CannotRemoveAdminServer,

        // PolicyRuleCannotCreateUnassigned - Parameter is reserved.
        PolicyRuleCannotCreateUnassigned,

        // PolicyRuleCannotFindPolicyOrRule - PolicyId or RuleId parameter contain invalid GUD.
        PolicyRuleCannotFindPolicyOrRule,

        // PolicyComputerCannotFindPolicyOrComputer - PolicyId or ComputerId parameter contain invalid GUD.
        PolicyComputerCannotFindPolicyOrComputer,

        // DirectoryReplicationPolicyInitializationFailed - Generic Directory Replication Policy initialization failure.
        DirectoryReplicationPolicyInitializationFailed,

        // CannotReleaseUpdateLock - Cannot release data update lock.
        CannotReleaseUpdateLock,

        // CannotAddNonLocalAdminServer - It is not allowed to add admin server record 
        // from another computer to local directory.
        CannotAddNonLocalAdminServer,

        // CannotAddInfrastructureMember.
        CannotAddInfrastructureMember = 26,
        
        // LoggedEventHandlerIsProxy.
        LoggedEventHandlerIsProxy,

        /// <summary>
        /// Numbering resumes at 33, and the unnumbered members after it count up from there;
        /// inserting a member shifts every later code.
        /// </summary>
        GeneralError = 33,
        MailClientParamsNotFound,
        MailClientCredentialsNotFound,
        CredentialsProviderErrorGetCredential,

        CredentailsManagerMultipleCredentialsDetected,
        CredentailsManagerSetCredentialsError,
        CredentailsManagerDeleteCredentialsError,

        CredentialsReplicationPolicyInitializationFailed,
        
        SubmitDisabledPolicyTask,

        InvalidComponent,
        ServiceOperationsPolicyInitializationFailed,

        // StorageNotLinked - Storage ID is invalid.
        StorageNotLinked = 2009,

        // DataSessionNotFound - Data session not found in Directory.
        DataSessionNotFound,

        // DataItemParentNotFound - Data item parent not found in Directory.
        DataItemParentNotFound,

        // DataItemNotFound - Data item not found in Directory.
        DataItemNotFound,

        // DataItemCompleted - Data item completed flag is already set.
        DataItemCompleted,

        // DataSessionCompleted - Data session completed flag is already set.
        DataSessionCompleted,

        // DataStreamCompleted - Data session completed flag is already set.
        DataStreamCompleted,

        // DataStreamParentNotFound - Data stream parent not found in Directory.
        DataStreamParentNotFound,

        // DataStreamNotFound - Data stream not found in Directory.
        DataStreamNotFound,

        // DataMediumNotConfigured - Storage medium is not configured - when adding item.
        StorageMediumNotConfigured,

        // DataMediumInvalidConfiguration - Storage medium has invalid configuration - when adding item.
        StorageMediumInvalidConfiguration,

        // DataItemForDataStreamNotFound - Data item of stream not found to be added.
        DataItemForDataStreamNotFound,

        // DataSessionForDataStreamNotFound - Data parent session of stream not found to be removed.
        DataSessionForDataStreamNotFound,

        // DataSessionHasIncompletedItems - Data session has incompleted items.
        DataSessionHasIncompletedItems,

        // DataItemHasIncompletedStreams - Data item has incompleted streams.
        DataItemHasIncompletedStreams,

        // Data catalog not found.
        DataCatalogNotFound,

        // Multiple address builders matched storage medium.
        StorageMediumMultipleAddressBuilderFound,

        // Matching address builder was not found.
        StorageMediumAddressBuilderNotFound,

        // dataStreamParentForBackupTypeNotFound
        DataStreamParentForBackupTypeNotFound,

        // Storage addon type required.
        StorageAddonNotRegistered,

        // Storage addon type name or type required.
        StorageAddonRegisterNullType,

        // Storage addon can't be represented by transparent proxy object.
        StorageAddonRegisterProxy,

        // Storage addon type name or type required.
        StorageAddonAlreadyRegistered,

        // Storage addon type name or type required.
        StorageAddonTypenameNotFound,

        /// <summary>
        /// Codes continue from the 2009 block, so insert new ones only at its end.
        /// </summary>
        StorageMediumDoesNotAllowIncompleteSession,

        StorageMediumDoesNotAllowSiblingSteams,

        StorageMediumDoesNotAllowSessionChildStreams,

        /// <summary>
        /// Disk enumeration errors start at 3000 and settings errors at 4000.
        /// </summary>
        EnumerateDisksError = 3000,
        EnumeratePartitionsError,
        InvalidBackupItemName,

        PatApplicationIsBusy,

        RuleCannotBeAppliedToPolicy,

        SettingsKeyNotFound = 4000,
        SettingsKeyWrongName,

        SettingsKeyValueWrongName,

        SettingsKeyValueTypeUnsupported
    };
}
