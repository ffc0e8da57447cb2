/*
 * Splits a sequence of item ids into lists of at most LLBLGenPredicateBuilder.MaxInParameterLength
 * distinct ids, in first-seen order, so that each list can fill one IN clause.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    internal static class ItemAnalyseSalesIdBatcher
    {
        internal static IEnumerable<IList<int>> CreateDistinctBatches(IEnumerable<int> itemIds)
        {
            if (itemIds == null)
                yield break;

            var seenIds = new HashSet<int>();
            var currentBatch = new List<int>(LLBLGenPredicateBuilder.MaxInParameterLength);

            foreach (int itemId in itemIds)
            {
                // Add returns false for an id already seen, so repeats are dropped; with the limit
                // at 1000, 2500 distinct ids give batches of 1000, 1000 and 500.
                if (!seenIds.Add(itemId))
                    continue;

                currentBatch.Add(itemId);

                if (currentBatch.Count == LLBLGenPredicateBuilder.MaxInParameterLength)
                {
                    yield return currentBatch;
                    // A new list is needed because the caller already holds the one just yielded.
                    currentBatch = new List<int>(LLBLGenPredicateBuilder.MaxInParameterLength);
                }
            }

            if (currentBatch.Count > 0)
                yield return currentBatch;
        }
    }
}
