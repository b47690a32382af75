/*
 * Parses its source text as a floating-point number, reporting the number through Value and any
 * parse failure through Errors. Both results are computed on request through per-instance
 * LazyCache fields, using static factory delegates. It supplies no default target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ThresholdRule : IValueSource, IDateTimeSource, IErrorSource, IProcessable, IMetadataProvider, ICacheable, IResultSource, IDiagnosticSink
{
    private readonly DataSource source;
    private readonly LazyCache<ThresholdRule, double> valueCache = new LazyCache<ThresholdRule, double>();
    private readonly LazyCache<ThresholdRule, System.Collections.Generic.IEnumerable<ValidationError>> errorsCache = new LazyCache<ThresholdRule, System.Collections.Generic.IEnumerable<ValidationError>>();

    public ThresholdRule(DataSource source, RuleDefinition definition) : base(definition, source)
    {
        this.source = source;
    }

    public override ContextBase GetContext()
    {
        return source;
    }

    public double Value()
    {
        return valueCache.GetOrCompute(this, valueFactory, null);
    }

    public IDataProvider GetDefaultTarget()
    {
        return null;
    }

    public override ValueKind2 GetKind()
    {
        return ValueKind2.FloatingConstant;
    }

    public SourceInfo GetSource()
    {
        return source.GetSourceInfo();
    }

    public System.Collections.Generic.IEnumerable<ValidationError> Errors()
    {
        return errorsCache.GetOrCompute(this, errorsFactory, null);
    }

    private double ParseValue()
    {
        double? parsed;
        if (!DateTimeParser.TryParseDouble(source.GetText(), out parsed))
        {
            // Unparsable text yields 0, so Value alone cannot tell a failure from a literal zero;
            // check Errors.
            return 0;
        }
        return parsed.Value;
    }

    private System.Collections.Generic.IEnumerable<ValidationError> Validate()
    {
        double? parsed;
        if (!DateTimeParser.TryParseDouble(source.GetText(), out parsed))
        {
            // A failure produces exactly one InvalidFloatingPoint error quoting the text; success
            // produces an empty sequence.
            return new[] {new ValidationError(GetDefinition(), ErrorCodes.InvalidFloatingPoint, ErrorMessages.InvalidFloatingPoint(source.GetText()))};
        }
        return System.Linq.Enumerable.Empty<ValidationError>();
    }

#region cached functions

    /// <summary>
    /// Static delegates capture no instance; GetOrCompute receives this, and the rule arrives as
    /// the lambda's argument.
    /// </summary>
    private static readonly System.Func<ThresholdRule, double> valueFactory = rule => rule.ParseValue();

    private static readonly System.Func<ThresholdRule, System.Collections.Generic.IEnumerable<ValidationError>> errorsFactory = rule => rule.Validate();

#endregion
}
