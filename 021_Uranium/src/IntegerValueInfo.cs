/*
 * Represents an integer constant taken from a source's text and parses that text on demand.
 * IntegerValue and GetErrors each go through their own cache, which runs ComputeValue or
 * ComputeErrors; both use the same parse. Text that doesn't parse yields the value 0 and one
 * InvalidInteger error at this node's location, while text that parses yields its number and no
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class IntegerValueInfo : IValueSource, IDateTimeSource, IErrorSource, IEdmTypeProvider, IProcessable, IDisplayable, ICacheable, IResultSource
{
    /// <summary>
    /// These static delegates take the instance as an argument, so the caches can call them without
    /// creating a new closure for each object or call.
    /// </summary>
    private static readonly Func<IntegerValueInfo, long> ComputeValueFunc = me => me.ComputeValue();
    private static readonly Func<IntegerValueInfo, IEnumerable<ValidationError>> ComputeErrorsFunc = me => me.ComputeErrors();

    private readonly DataSource source;
    private readonly LazyCache<IntegerValueInfo, long> valueCache = new LazyCache<IntegerValueInfo, long>();
    private readonly LazyCache<IntegerValueInfo, IEnumerable<ValidationError>> errorsCache = new LazyCache<IntegerValueInfo, IEnumerable<ValidationError>>();

    public IntegerValueInfo(DataSource source, RuleDefinition rule)
        : base(rule, source)
    {
        this.source = source;
    }

    public override ContextBase GetSourceValue()
    {
        return source;
    }

    public long IntegerValue()
    {
        return valueCache.GetValue(this, ComputeValueFunc, null);
    }

    public override ValueKind2 GetExpressionKind()
    {
        return ValueKind2.IntegerConstant;
    }

    public SourceInfo GetTypeReference()
    {
        return source.GetSourceInfo();
    }

    public IDataProvider GetDefinition()
    {
        return null;
    }

    public IEnumerable<ValidationError> GetErrors()
    {
        return errorsCache.GetValue(this, ComputeErrorsFunc, null);
    }

    private long ComputeValue()
    {
        long? value;
        // A failed parse returns 0, so a 0 from IntegerValue can also mean bad text, and only
        // GetErrors tells the two cases apart.
        if (!DateTimeParser.TryParseLong(source.GetText(), out value))
        {
            return 0L;
        }

        return value.Value;
    }

    private IEnumerable<ValidationError> ComputeErrors()
    {
        long? value;
        if (!DateTimeParser.TryParseLong(source.GetText(), out value))
        {
            return new ValidationError[]
            {
                new ValidationError(GetLocation(), ErrorCodes.InvalidInteger, ErrorMessages.InvalidInteger(source.GetText()))
            };
        }

        return Enumerable.Empty<ValidationError>();
    }
}
