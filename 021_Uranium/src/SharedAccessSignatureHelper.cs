/*
 * Builds and reads shared access signature query parameters. ComputeSignature formats the policy
 * and resource into a string-to-sign and signs it with the client's credentials.
 * CreateSasParameters turns the policy and that signature into a name/value builder, and
 * ParseSasQuery reads the same names back from a query and rebuilds a normalized token. The
 * timestamp helpers convert to UTC and format with invariant culture.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;

internal static class SharedAccessSignatureHelper
{
    internal static string ComputeSignature(SharedAccessPolicy policy, string accessPolicyIdentifier, string resourceName, BlobServiceClient client)
    {
        ArgumentValidator2.AssertNotNull(StringDecoder.GetString(-682095991), policy);
        ArgumentValidator2.AssertNotNullOrEmpty(StringDecoder.GetString(-682095996), resourceName);
        ArgumentValidator2.AssertNotNull(StringDecoder.GetString(-682095767), client);

        // Start and expiry use FormatUtcOrEmpty, so an unset time still keeps its slot in the
        // format as an empty string; string.Format also writes a null accessPolicyIdentifier as
        // empty.
        string stringToSign = string.Format(
            StringDecoder.GetString(-682095772),
            SharedAccessPolicy.PermissionsToString(policy.GetPermissions()),
            FormatUtcOrEmpty(policy.GetSharedAccessStartTime()),
            FormatUtcOrEmpty(policy.GetSharedAccessExpiryTime()),
            resourceName,
            accessPolicyIdentifier);

        string signature = client.GetCredentials().ComputeHmac(stringToSign);
        return signature;
    }

    internal static NameValueBuilder CreateSasParameters(SharedAccessPolicy policy, string accessPolicyIdentifier, string resourceType, string signature)
    {
        ArgumentValidator2.AssertNotNull(StringDecoder.GetString(-682095991), policy);
        ArgumentValidator2.AssertNotNullOrEmpty(StringDecoder.GetString(-682095806), resourceType);
        ArgumentValidator2.AssertNotNull(StringDecoder.GetString(-682095785), signature);

        NameValueBuilder builder = new NameValueBuilder();

        // An empty permission string is turned into null so that AddIfNotNull drops that
        // parameter, just as it drops unset times.
        string permissions = SharedAccessPolicy.PermissionsToString(policy.GetPermissions());
        if (string.IsNullOrEmpty(permissions))
        {
            permissions = null;
        }

        AddIfNotNull(builder, StringDecoder.GetString(-682095833), FormatUtcTimestamp(policy.GetSharedAccessStartTime()));
        AddIfNotNull(builder, StringDecoder.GetString(-682095810), FormatUtcTimestamp(policy.GetSharedAccessExpiryTime()));
        // Resource type is the one parameter that is always added, and it was checked above as
        // non-empty.
        builder.Add(StringDecoder.GetString(-682095819), resourceType);
        AddIfNotNull(builder, StringDecoder.GetString(-682095860), permissions);
        AddIfNotNull(builder, StringDecoder.GetString(-682095845), accessPolicyIdentifier);
        AddIfNotNull(builder, StringDecoder.GetString(-682095854), signature);

        return builder;
    }

    internal static string FormatUtcOrEmpty(DateTime? value)
    {
        return FormatUtcTimestamp(value) ?? string.Empty;
    }

    /// <summary>
    /// ToUniversalTime treats a DateTime of Unspecified kind as local time before converting it.
    /// </summary>
    internal static string FormatUtcTimestamp(DateTime? value)
    {
        if (!value.HasValue)
        {
            return null;
        }

        return value.Value.ToUniversalTime().ToString(StringDecoder.GetString(-681995399), CultureInfo.InvariantCulture);
    }

    internal static void AddIfNotNull(NameValueBuilder builder, string name, string value)
    {
        if (value != null)
        {
            builder.Add(name, value);
        }
    }

    internal static void ParseSasQuery(NameValueCollection query, out SasQuery credentials)
    {
        string signature = null;
        string startTime = null;
        string expiryTime = null;
        string resourceType = null;
        string permissions = null;
        string identifier = null;
        string additionalValue = null;
        bool populated = false;

        credentials = null;

        foreach (string key in query.AllKeys)
        {
            // Keys are lower-cased with the current culture before matching, so names that differ
            // only in case are accepted.
            string lowerKey = key.ToLower();

            if (lowerKey == StringDecoder.GetString(-682095833))
            {
                startTime = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095810))
            {
                expiryTime = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095860))
            {
                permissions = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095819))
            {
                resourceType = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095845))
            {
                identifier = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095854))
            {
                signature = query[key];
                populated = true;
            }
            else if (lowerKey == StringDecoder.GetString(-682095640))
            {
                additionalValue = query[key];
                populated = true;
            }
        }

        // When no key is recognized, credentials stays null. Once any is present, signature and
        // resource type become mandatory, and a missing one throws ArgumentException.
        if (populated)
        {
            if (signature == null || resourceType == null)
            {
                string message = string.Format(CultureInfo.CurrentCulture, SasErrorMessages.MissingMandatoryParameters());
                throw new ArgumentException(message);
            }

            // The token is rebuilt in this fixed order, not the query's order, and unrecognized
            // keys are left out.
            NameValueBuilder builder = new NameValueBuilder();
            AddIfNotNull(builder, StringDecoder.GetString(-682095833), startTime);
            AddIfNotNull(builder, StringDecoder.GetString(-682095810), expiryTime);
            AddIfNotNull(builder, StringDecoder.GetString(-682095860), permissions);
            builder.Add(StringDecoder.GetString(-682095819), resourceType);
            AddIfNotNull(builder, StringDecoder.GetString(-682095845), identifier);
            AddIfNotNull(builder, StringDecoder.GetString(-682095640), additionalValue);
            AddIfNotNull(builder, StringDecoder.GetString(-682095854), signature);

            string token = builder.ToString();
            credentials = new SasQuery(token);
        }
    }
}
