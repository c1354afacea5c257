using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
   /// <summary>
   /// Static class offering utilities to evaluate expressions defined in templates xml string.
   /// </summary>
   public static class TemplateExpressionEvaluator
   {
      /// <summary>
      /// Returns a combination of string representing the physics, analysis and solver
      /// </summary>
      /// <param name="system">system against which the expression is evaluated</param>
      /// <returns>the combination</returns>
      public static string AttributeCombination(SystemClass system)
      {
         // A missing property contributes nothing, because string concatenation treats null as
         // empty.
         return system.Property("PhysicsType") +
             system.Property("AnalysisType") +
             system.Property("SolverType");
      }

      /// <summary>
      /// Returns a delimited combination of string representing the physics, analysis and solver
      /// </summary>
      /// <param name="system">system against which the expression is evaluated</param>
      /// <returns>the combination</returns>
      public static string DelimitedAttributeCombination(SystemClass system)
      {
         return system.Property("PhysicsType") + "|" +
             system.Property("AnalysisType") + "|" +
             system.Property("SolverType");
      }

      /// <summary>
      /// Expands the expressions of the form $(...) contained in the passed in string.
      /// </summary>
      /// <example>
      /// The supported expressions are $(AttributeCombination) and $(DelimitedAttributeCombination),
      /// both evaluated against a SystemClass argument. Expressions that cannot be evaluated are kept as they are.
      /// </example>
      /// <param name="expression">string to be expanded</param>
      /// <param name="argument">target object against which the expressions are evaluated.</param>
      /// <returns>the expanded string</returns>
      public static string ExpandExpressionString(string expression, object argument)
      {
         // Splits the string into plain text pieces and "$(...)" pieces, kept in their original
         // order.
         List<string> list = SplitExpressions(expression);

         if (list == null)
         {
            // No expression. Return original string
            return expression;
         }

         StringBuilder builder = new StringBuilder();
         for (int index = 0; index < list.Count; index++)
         {
            // Each piece is tested on its own, so plain text pieces never match and are copied as
            // they are.
            Match match = Regex.Match(list[index], @"\$\(([$a-zA-Z0-9. ""()-]+)\)");
            if (match.Success)
            {
               // Got a match
               string value = FunctionEvaluator(match, argument);

               // Unsupported functions and empty results leave the original "$(...)" text in
               // place.
               if (!string.IsNullOrEmpty(value))
               {
                  // replace the expression text with the actual expression evaluation
                  list[index] = value;
               }
            }
            builder.Append(list[index]);
         }
         return builder.ToString();
      }

      /// <summary>
      /// Returns null for null or empty input, or for input with no "$(". Otherwise nested
      /// parentheses are tracked so that "$(a(b))" stays one piece.
      /// </summary>
      static List<string> SplitExpressions(string input)
      {
         if (string.IsNullOrEmpty(input))
         {
            return null;
         }

         if (!input.Contains("$("))
         {
            return null;
         }

         List<string> result = new List<String>();

         int parenthesisLevel = 0;
         bool extractingExpression = false;
         StringBuilder remainingString = null;
         StringBuilder extractedExpression = null;

         for (int i = 0; i < input.Length; i++)
         {
            // The '$' is not stored here; it is added back when the expression buffer is created.
            if (input[i] == '$' && i + 1 < input.Length && input[i + 1] == '(')
            {
               extractingExpression = true;
            }
            else
            {
               if (extractingExpression)
               {
                  // At this point we have completed a non - expression. 
                  if (remainingString != null && remainingString.Length > 0)
                  {
                     // Flushes the text that came before the expression, so the pieces stay in
                     // their original order.
                     result.Add(remainingString.ToString());
                     remainingString = null;
                  }

                  // Extract the expression in an expression extracting buffer
                  if (extractedExpression == null)
                  {
                     extractedExpression = new StringBuilder();
                     extractedExpression.Append('$');
                  }
                  extractedExpression.Append(input[i]);
               }
               else
               {
                  if (remainingString == null)
                  {
                     remainingString = new StringBuilder();
                  }
                  remainingString.Append(input[i]);
               }

               if (extractingExpression && input[i] == '(')
               {
                  parenthesisLevel++;
               }
               else if (extractingExpression && input[i] == ')')
               {
                  parenthesisLevel--;
               }

               // Have we finished extracting an expression
               if (extractingExpression && parenthesisLevel == 0)
               {
                  // reset the extraction level
                  if (extractedExpression != null && remainingString == null)
                  {
                     result.Add(extractedExpression.ToString());
                     extractedExpression = null;
                  }
                  else if (extractedExpression == null && remainingString != null)
                  {
                     Debugger.Break(); // An expression ended while no expression was being extracted
                  }
                  else if (extractedExpression == null && remainingString == null)
                  {
                     Debugger.Break(); // We are in a mode where somehow we did not start extracting anything
                  }

                  extractingExpression = false;
               }
            }
         }

         // Add the remaining non-expression text
         if (remainingString != null && remainingString.Length > 0)
         {
            result.Add(remainingString.ToString());
         }

         // Guards against producing an empty list; callers treat null as "nothing to expand".
         if (result.Count <= 0)
         {
            result = null;
         }

         return result;
      }

      /// <summary>
      /// Only the first run of name characters inside "$( )" is used, and the match must be exact.
      /// The argument must be a SystemClass, otherwise null comes back.
      /// </summary>
      static string FunctionEvaluator(Match expression, object argument)
      {
         Match expressionMatch = Regex.Match(expression.Groups[1].Value, @"([-a-zA-Z0-9_]+)");
         if (expressionMatch.Success &&
             !string.IsNullOrEmpty(expressionMatch.Groups[1].Value) &&
             expressionMatch.Groups[1].Value.Contains("AttributeCombination"))
         {
            SystemClass assignedArgument = argument as SystemClass;

            if (assignedArgument == null)
            {
               return null;
            }

            if (expressionMatch.Groups[1].Value == "AttributeCombination")
            {
               return AttributeCombination(assignedArgument);
            }
            else if (expressionMatch.Groups[1].Value == "DelimitedAttributeCombination")
            {
               return DelimitedAttributeCombination(assignedArgument);
            }
         }

         return null; // Function not supported
      }
   }
}
