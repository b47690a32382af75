/*
 * Evaluates a pair of ChangeArgs by handing both to a Resolver obtained from the first one.
 */
using System.Linq;

internal static class NullableExtensions {
    public static double? EvaluatePair(this ChangeArgs a, ChangeArgs e) {
        return Aggregator.aajd<Resolver, double>(GetResolver(new[] { a, e }), (Resolver r) => r.__nfaa0186e0b9783cad6cbf674(a, e));
    }

    private static Resolver GetResolver(ChangeArgs[] a) {
        // A null argument in either position yields a null resolver.
        if (Enumerable.Any<ChangeArgs>(a, (ChangeArgs x) => x == null)) {
            return null;
        }

        return a[0].vcq().ahwz();
    }
}
