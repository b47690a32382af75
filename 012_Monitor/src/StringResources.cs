using System;

/// <summary>
/// The program's encoded-string table. Its resource name and contents are encoded and not shipped
/// here, so a string is given back as its id.
/// </summary>
public static class StringResources
{
    public static string GetString(int id)
    {
        return id.ToString();
    }

    public static string bpr(int id)
    {
        return id.ToString();
    }
}

/// <summary>
/// The wizard's texts by key; there is no translation table, so a key is its own text.
/// </summary>
public static class Language
{
    public static string GetText(string key)
    {
        return key;
    }
}

/// <summary>
/// Start and end of a lengthy operation, for whoever shows progress.
/// </summary>
public static class GlobalDelegates
{
    public static event Action<string> OperationStarted;

    public static event Action OperationEnded;

    public static void FireOperationStarted(string description)
    {
        Action<string> handler = OperationStarted;
        if (handler != null)
        {
            handler(description);
        }
    }

    public static void FireOperationEnded()
    {
        Action handler = OperationEnded;
        if (handler != null)
        {
            handler();
        }
    }
}

/// <summary>
/// Messages of the IP restriction, port and configuration editors.
/// </summary>
public static class Resource1
{
    public const string String_All_MessageBoxError = "Error";
    public const string String_IPRestrictionEditor_DashboardOrWebApp = "The restriction must apply to the dashboard, the web application or both.";
    public const string String_IPRestrictionEditor_FromIPMustBeValid = "The start of the range must be a valid IP address.";
    public const string String_IPRestrictionEditor_ToIPMustBeValid = "The end of the range must be a valid IP address.";
    public const string String_IPRestrictionEditor_InvalidIP = "The IP address is not valid.";
    public const string String_IPRestrictionEditor_RangeMustConsistIP = "Both ends of the range must be of the same IP version.";
    public const string String_IPRestrictionEditor_RangeStartMustSmallEnd = "The start of the range must not be greater than its end.";
    public const string String_IPRestrictions_ReadingConfiguration = "Reading the configuration...";
    public const string String_IPRestrictions_SavingConfiguration = "Saving the configuration...";
    public const string String_PCPortList_RemoteCmputerNameCannotBeEmpty = "The remote computer name cannot be empty.";
}
