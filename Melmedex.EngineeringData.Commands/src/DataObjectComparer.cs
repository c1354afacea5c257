/*
 * Decides whether two tagged text entries describe the same package entry, for use wherever an
 * IEqualityComparer<string> is accepted. The [typ], [mat] and [prp] sections must match exactly as
 * text. The [tbl] and [var] sections are each split in two: the text before [qual] must match
 * exactly, and the decoded qualifiers are compared as sets of "$$"-separated items, ignoring
 * order. getContents does every section extraction, and GetHashCode hashes only by string length.
 */
using System;
using System.Collections.Generic;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Helper class to compare one package entry to another.
    /// </summary>
    public class DataObjectComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// Reads the text between the first startTag and the first endTag in input. For example,
        /// "[typ]A[/typ]" gives start 0+5=5 and end 6, so the result is "A". A missing start tag
        /// yields an empty string, while a missing end tag throws.
        /// </summary>
        private String getContents(string input, string startTag, string endTag)
        {
            int start = input.IndexOf(startTag);
            if (start == -1)
            {
                return String.Empty;
            }

            start += startTag.Length;
            int end = input.IndexOf(endTag);
            if (end == -1)
            {
                throw new System.Exception("Incorrect end tag provided or invalid input");
            }

            return input.Substring(start, end - start);
        }

        public bool Equals(string x, string y)
        {
            // Two identical strings, or two nulls, are equal without parsing.
            if (x == y)
            {
                return true;
            }
            // A section missing from both entries extracts as empty on both sides, so it counts as
            // a match.
            if (getContents(x, "[typ]", "[/typ]") != getContents(y, "[typ]", "[/typ]"))
            {
                return false;
            }

            if (getContents(x, "[mat]", "[/mat]") != getContents(y, "[mat]", "[/mat]"))
            {
                return false;
            }

            if (getContents(x, "[prp]", "[/prp]") != getContents(y, "[prp]", "[/prp]"))
            {
                return false;
            }

            string xTable = (getContents(x, "[tbl]", "[/tbl]"));
            // xTable is kept whole for the later qualifier extraction, and only the copy is cut at
            // [qual].
            string xTableTmp = xTable;
            if (xTableTmp.Contains("[qual]"))
            {
                xTableTmp = xTableTmp.Substring(0, xTableTmp.IndexOf("[qual]"));
            }


            string yTable = (getContents(y, "[tbl]", "[/tbl]"));
            string yTableTmp = yTable;
            if (yTableTmp.Contains("[qual]"))
            {
                yTableTmp = yTableTmp.Substring(0, yTableTmp.IndexOf("[qual]"));
            }

            if (xTableTmp != yTableTmp)
            {
                return false;
            }

            string xQualifier = Core.Util.Separator.DecodeString(getContents(xTable, "[qual]", "[/qual]"));
            string yQualifier = Core.Util.Separator.DecodeString(getContents(yTable, "[qual]", "[/qual]"));

            // Differing decoded lengths reject the pair before the item-by-item check.
            if (xQualifier.Length != yQualifier.Length)
            {
                return false;
            }

            // Each x item only needs to appear somewhere in y, so order does not matter, and a
            // repeated item is checked for presence rather than count.
            List<string> yQualifierList = new List<string>(yQualifier.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries));
            foreach (string xQual in xQualifier.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!yQualifierList.Exists(delegate(string yQual) { return yQual == xQual; }))
                {
                    return false;
                }
            }

            //Compare VarTable..
            string xVar = (getContents(x, "[var]", "[/var]"));
            string xVarTmp = xVar;
            if (xVarTmp.Contains("[qual]"))
            {
                xVarTmp = xVarTmp.Substring(0, xVarTmp.IndexOf("[qual]"));
            }

            
            string yVar = (getContents(y, "[var]", "[/var]"));
            string yVarTmp = yVar;
            if (yVarTmp.Contains("[qual]"))
            {
                yVarTmp = yVarTmp.Substring(0, yVarTmp.IndexOf("[qual]"));
            }

            if (xVarTmp != yVarTmp)
            {
                return false;
            }

            // The same length check and unordered item check as for the table qualifiers, applied
            // to the variable section.
            string xVarQualifier = Core.Util.Separator.DecodeString(getContents(xVar, "[qual]", "[/qual]"));
            string yVarQualifier = Core.Util.Separator.DecodeString(getContents(yVar, "[qual]", "[/qual]"));

            if (xVarQualifier.Length != yVarQualifier.Length)
            {
                return false;
            }

            List<string> yVarQualifierList = new List<string>
                (yVarQualifier.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries));

            foreach (string xQual in xVarQualifier.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!yVarQualifierList.Exists(delegate(string yQual) { return yQual == xQual; }))
                {
                    return false;
                }
            }

            // Reached only when every section has matched.
            return true;
        }

        public int GetHashCode(string obj)
        {
            // Length alone serves as the hash, so every string of the same length falls into the
            // same bucket.
            return obj.Length;
        }
    }
}
