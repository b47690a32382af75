/*
 * Parses the given XML readers through XmlReaderLoader and, on success, wraps the parse result, a
 * new ValidationContext and the supplied rules in a ValidatedSchema returned as the execution
 * context. The two shorter overloads forward to TryLoadWithRules, passing either no rules or a
 * one-element array holding the given rule. Validation errors come straight from XmlReaderLoader's
 * out parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml;

internal static class RuleLoader {
    public static Boolean TryLoad(IEnumerable<XmlReader> readers, out ExecutionContext context, out IEnumerable<ValidationError> errors) {
        return TryLoadWithRules(readers, Enumerable.Empty<ExecutionContext>(), out context, out errors);
    }

    public static Boolean TryLoadWithRule(IEnumerable<XmlReader> readers, ExecutionContext rule, out ExecutionContext context, out IEnumerable<ValidationError> errors) {
        return TryLoadWithRules(readers, new[] { rule }, out context, out errors);
    }

    public static Boolean TryLoadWithRules(IEnumerable<XmlReader> readers, IEnumerable<ExecutionContext> rules, out ExecutionContext context, out IEnumerable<ValidationError> errors) {
        ParseResult result;

        if (XmlReaderLoader.TryLoad(readers, out result, out errors)) {
            context = new ValidatedSchema(result, new ValidationContext(), rules);
            return true;
        } else {
            // On failure the context is null, so callers must check the returned Boolean before
            // using it.
            context = null;
            return false;
        }
    }
}
