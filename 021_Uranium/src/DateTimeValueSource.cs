/*
 * Exposes a date-time value parsed from its configuration text, plus the validation errors for
 * that text. Both results come from the instance's LazyCache fields through admp, given static
 * delegates that call the private compute methods. When parsing fails, the value path returns
 * DateTime.MinValue and the error path returns one InvalidDateTime error, so callers must consult
 * GetErrors to tell a real MinValue from a failed parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class DateTimeValueSource : IValueSource, IDateTimeSource, IErrorSource, IProcessable, ICacheable, IDisposableSource, IResultSource, IErrorProvider
{
    /// <summary>
    /// These delegates capture nothing and receive the instance as their argument, so one shared
    /// delegate serves every instance.
    /// </summary>
    private static readonly Func<DateTimeValueSource, DateTime> DateTimeFactory = source => source.ComputeDateTimeValue();
    private static readonly Func<DateTimeValueSource, IEnumerable<ValidationError>> ErrorsFactory = source => source.ComputeErrors();

    private readonly DataSource config;
    private readonly LazyCache<DateTimeValueSource, DateTime> dateTimeCache = new LazyCache<DateTimeValueSource, DateTime>();
    private readonly LazyCache<DateTimeValueSource, IEnumerable<ValidationError>> errorsCache = new LazyCache<DateTimeValueSource, IEnumerable<ValidationError>>();

    public DateTimeValueSource(DataSource config, RuleDefinition rule) : base(rule, config)
    {
        this.config = config;
    }

    #region Configuration

    public override ContextBase GetOwnerContext()
    {
        return config;
    }

    public DateTime GetDateTimeValue()
    {
        return dateTimeCache.admp(this, DateTimeFactory, null);
    }

    public IDataProvider GetDefaultSource()
    {
        return null;
    }

    public override ValueKind2 GetValueKind()
    {
        return ValueKind2.DateTimeConstant;
    }

    public SourceInfo GetSourceInfo()
    {
        return config.mbq();
    }

    public IEnumerable<ValidationError> GetErrors()
    {
        return errorsCache.admp(this, ErrorsFactory, null);
    }

    #endregion

    private DateTime ComputeDateTimeValue()
    {
        DateTime? value;
        // ComputeErrors parses the same config.mbr() text with the same parser, so the cached
        // value and the cached errors agree on success or failure.
        if (!DateTimeParser.nhc(config.mbr(), out value))
        {
            // For example, text the parser rejects yields MinValue here; the failure itself is
            // reported only by ComputeErrors.
            return DateTime.MinValue;
        }
        return value.Value;
    }

    private IEnumerable<ValidationError> ComputeErrors()
    {
        DateTime? value;
        if (!DateTimeParser.nhc(config.mbr(), out value))
        {
            // The message is built from the raw configuration text, so the error shows the input
            // that failed.
            return new[]
            {
                new ValidationError(__n63ba9f22554b40d1a98ee351(), ErrorCodes.InvalidDateTime, ErrorMessages.ajqf(config.mbr()))
            };
        }
        // A successful parse reports no errors rather than null.
        return Enumerable.Empty<ValidationError>();
    }
}
