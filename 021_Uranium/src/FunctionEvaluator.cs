/*
 * Runs expressions through the base evaluator and converts each result to the requested type
 * through the current resolve context. The context starts as a fresh instance and can be swapped
 * through SetVariables. Each Evaluate method uses whichever context is set at the time of the
 * call.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Evaluates expressions and converts their results through a resolve context.
/// </summary>
internal sealed class FunctionEvaluator : EvaluatorBase
{
    private IResolveContext variables = new IResolveContext();

    public FunctionEvaluator(IDictionary<IItemSource2, Func<IErrorSource[], IErrorSource>> functions)
        : base(functions)
    {
    }

    public FunctionEvaluator(
        IDictionary<IItemSource2, Func<IErrorSource[], IErrorSource>> functions,
        Func<string, IErrorSource[], IErrorSource> fallback)
        : base(functions, fallback)
    {
    }

    public IResolveContext GetVariables()
    {
        return this.variables;
    }

    public void SetVariables(IResolveContext variables)
    {
        // Guard.ArgumentNotNull is applied before the new context replaces the one all three
        // Evaluate methods use for conversion.
        Guard.ArgumentNotNull<IResolveContext>(variables, StringDecoder.GetString(-681976994));
        this.variables = variables;
    }

    public T Evaluate<T>(ICacheable expression)
    {
        IErrorSource result = this.EvaluateNode(expression);
        return this.variables.ConvertTo<T>(result);
    }

    public T EvaluateWithOptions<T>(ICacheable expression, IResolveSource source)
    {
        IErrorSource result = this.EvaluateNodeWithOptions(expression, source);
        return this.variables.ConvertTo<T>(result);
    }

    public T EvaluateWithOptionsAndFormat<T>(ICacheable expression, IResolveSource source, IDataProvider provider)
    {
        IErrorSource result = this.EvaluateNodeWithOptionsAndFormat(expression, source, provider);
        return this.variables.ConvertTo<T>(result);
    }
}
