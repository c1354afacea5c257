using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>
    /// Builds every list that holds all mandatory names plus one subset of the optional names, one
    /// list per subset.
    /// </summary>
    internal static class Combiner
    {
      /// <summary>
      /// Generates the possible combinations from two lists of strings, one containing strings that must
      /// appear in the returned combinations, the other containing optional strings that may appear in the returned combinations.
      /// </summary>
      /// <param name="mandatoryInputList">List of strings that must appear in the computed combinations.</param>
      /// <param name="optionalInputList">List of strings that may appear in the computed combinations.</param>
      /// <param name="allowEmptyInputs">Determine whether a combination may be the empty string or empty list.</param>
      /// <returns>Returns the combinations.</returns>
      internal static IList<IList<string>> GenerateCombinations(IList<string> mandatoryInputList, IList<string> optionalInputList, bool allowEmptyInputs)
      {
         List<IList<string>> results = new List<IList<string>>();

         if (mandatoryInputList == null && optionalInputList == null)
         {
            // Both lists null gives no combinations at all, even when allowEmptyInputs is true.
            return results;
         }

         if (mandatoryInputList == null)
         {
            mandatoryInputList = new List<string>();
         }

         if (optionalInputList == null)
         {
            optionalInputList = new List<string>();
         }

         // the maximum number of combinations is equal to the number of different subsets generated from optionalInputList,
         // the empty subset giving mandatoryInputList alone.
         int numberOfSubsets = (int)System.Math.Pow(2, optionalInputList.Count);

         // loop over the different possible combinations.
         for (int i = numberOfSubsets - 1; i >= 0; i--)
         {
            // creates a new combinations and initialises it with mandatoryInputList.
            List<string> combination = new List<string>(mandatoryInputList);

            // adds the elements of optionalInputList if the bit is set in i.
            for (int j = 0; (1 << j) <= i; j++)
            {
               // Bit j of i selects optionalInputList[j]. For example, with optional names A, B,
               // C, i = 5 (binary 101) adds A and C after the mandatory names.
               if ((i & (1 << j)) > 0)
               {
                  combination.Add(optionalInputList[j]);
               }
            }

            // Only the all-empty case is dropped here: when there are no mandatory names, i = 0
            // yields an empty list. Results run from the full set (i = 2^n - 1) down to
            // mandatory-only.
            if (combination.Count > 0 || allowEmptyInputs)
            {
               // adds the new combination to the list of combinations.
               results.Add(combination);
            }
         }
         return results;
      }
    }
}
