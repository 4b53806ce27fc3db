/*
 * Answers questions about the duplex (front/back) labels of a print job. The three print-job
 * overloads count matching rows in LabelDetailsView, while the list-based methods walk an IList of
 * grid rows. In the list-based methods, when an IAbsorbGridRow helper is given, each row is first
 * absorbed into it, and the helper itself is then read as ILabelDetails; without a helper, the row
 * is cast directly. CharacterizeDuplexType classifies a job as Full, Half or None, and
 * IsComplementaryLabel and FindComplementaryLabel use that type to pair a front with its back.
 * GetRecordsAndBlankPages expands a selection of label IDs with the blank page that follows each
 * selected label.
 */
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;
using System.Collections.Generic;
using System.Collections;

namespace Seagull.DataViewer.BarTender
{
    static class DuplexLabelHelper
    {
        /// <summary>
        /// Filter templates whose {0} receives the print job ID; a JobLabelNumber of 0 marks a
        /// blank page row, as the HasBlankPages summary below states.
        /// </summary>
        private static readonly string BlankPagesCriteria = "[PrintJobID] = {0} AND [JobLabelNumber] = 0";
        private static readonly string BlankLabelsCriteria = "[PrintJobID] = {0} AND [Blank] = 1";
        private static readonly string BacksCriteria = "[PrintJobID] = {0} AND [Back] = 1";

        /// <summary>
        /// True when at least one row of the job is a back side, counted with the standard timeout.
        /// </summary>
        public static bool HasDuplexLabels(int printJobID)
        {
            string critera = string.Format(BacksCriteria, printJobID.ToString());
            return DbRecordCounter.Execute("LabelDetailsView", critera, DbRecordCounter.StandardTimeout) > 0;
        }

        public static bool HasBlankLabels(int printJobID)
        {
            string critera = string.Format(BlankLabelsCriteria, printJobID.ToString());
            return DbRecordCounter.Execute("LabelDetailsView", critera, DbRecordCounter.StandardTimeout) > 0;
        }

        public static bool HasBlankPages(int printJobID)
        {
            string critera = string.Format(BlankPagesCriteria, printJobID.ToString());
            return DbRecordCounter.Execute("LabelDetailsView", critera, DbRecordCounter.StandardTimeout) > 0;
            
        }

        /// <summary>
        /// Picks the first front label as the reference, then looks for a back label on the same
        /// PageLabelNumber. For example, with a front on page 3 with job label 5, a back on page 3
        /// with job label 5 gives Full, and a back on page 4 with job label 6 gives None; anything
        /// else gives Half. Empty or null input, or a list with no front, gives Uninitialized.
        /// </summary>
        public static EDuplexType CharacterizeDuplexType(IList duplexLabelList, IAbsorbGridRow frontHelper, IAbsorbGridRow backHelper, out bool haveBlankPages)
        {
            haveBlankPages = false;
            if (duplexLabelList == null || duplexLabelList.Count == 0)
            {
                return EDuplexType.Uninitialized;
            }

            ILabelDetails frontLabel = null;
            for (int index = 0; index < duplexLabelList.Count; index++)
            {
                // With frontHelper given, frontLabel ends up being the helper object itself, so it
                // reads whatever the helper last absorbed.
                if (frontHelper == null || frontHelper.AbsorbRow(duplexLabelList[index]))
                {
                    ILabelDetails labelDetails = (frontHelper != null) ? frontHelper as ILabelDetails : duplexLabelList[index] as ILabelDetails;

                    // This should never happen but we'll make sure
                    if (labelDetails == null || labelDetails.Back)
                    {
                        continue;
                    }
                    frontLabel = labelDetails;
                    break;
                }
            }

            // This should never happen but we'll make sure
            if (frontLabel == null)
            {
                return EDuplexType.Uninitialized;
            }

            EDuplexType type = EDuplexType.Uninitialized;
            // haveBlankPages only reflects the rows scanned before this loop breaks, so a blank
            // row after the matching back is not seen.
            for (int index = 0; index < duplexLabelList.Count; index++)
            {
                if (backHelper == null || backHelper.AbsorbRow(duplexLabelList[index]))
                {
                    ILabelDetails labelDetails = (backHelper != null) ? backHelper as ILabelDetails : duplexLabelList[index] as ILabelDetails;
                    if (labelDetails != null && labelDetails.JobLabelNumber == 0)
                    {
                        haveBlankPages = true;
                    }
                    if (labelDetails != null && labelDetails.Back && labelDetails.PageLabelNumber == frontLabel.PageLabelNumber)
                    {
                        if (labelDetails.PageNumber == frontLabel.PageNumber && labelDetails.JobLabelNumber == frontLabel.JobLabelNumber)
                        {
                            type = EDuplexType.Full;
                            break;
                        }
                        else if (labelDetails.PageNumber == frontLabel.PageNumber + 1 &&
                                 labelDetails.JobLabelNumber == frontLabel.JobLabelNumber + 1)
                        {
                            type = EDuplexType.None;
                            break;
                        }
                    }
                }
            }
            // No back matched either pattern, including the case where no back shares the
            // reference PageLabelNumber, so the layout is treated as Half.
            if (type == EDuplexType.Uninitialized)
            {
                type = EDuplexType.Half;
            }
            return type;
        }

        /// <summary>
        /// Returns true if the linked labels have any blank pages (job label numbers of "0")
        /// </summary>
        public static bool HasBlankPages(IList labelList, IAbsorbGridRow rowHelper)
        {
            if (labelList == null)
            {
                return false;
            }

            // Stops at the first blank row; rows rejected by rowHelper are skipped.
            for (int index = 0; index < labelList.Count; index++)
            {
                if (rowHelper == null || rowHelper.AbsorbRow(labelList[index]))
                {
                    ILabelDetails labelDetails = (rowHelper != null) ? rowHelper as ILabelDetails: labelList[index] as ILabelDetails;
                    if (labelDetails != null && labelDetails.JobLabelNumber == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first row that IsComplementaryLabel accepts, or null. With rowHelper given,
        /// the returned object is the helper itself.
        /// </summary>
        public static ILabelDetails FindComplementaryLabel(ILabelDetails inputLabel, IList duplexLabelList, IAbsorbGridRow rowHelper, EDuplexType duplexType)
        {
            if (duplexLabelList == null || duplexLabelList.Count == 0)
            {
                return null;
            }
            for (int index = 0; index < duplexLabelList.Count; index++)
            {
                if (rowHelper == null || rowHelper.AbsorbRow(duplexLabelList[index]))
                {
                    ILabelDetails testLabel = (rowHelper != null) ? rowHelper as ILabelDetails : duplexLabelList[index] as ILabelDetails;
                    if (IsComplementaryLabel(inputLabel, testLabel, duplexType))
                    {
                        return testLabel;
                    }
                }
            }
            return null;
        }

        public static bool IsComplementaryLabel(ILabelDetails inputLabel, ILabelDetails testLabel, EDuplexType duplexType)
        {
            if (inputLabel == null || testLabel == null)
            {
                return false;
            }
            // A front looks forward to the next page (+1), and a back looks back to the previous
            // page (-1).
            int delta = (inputLabel.Back) ? -1 : 1;

            if (testLabel.Back == inputLabel.Back || // They are the same side.
                testLabel.PageLabelNumber != inputLabel.PageLabelNumber) // They don't refer to the same physical page.
            {
                return false;
            }
            
            switch (duplexType)
            {
                case EDuplexType.Full:
                    if (testLabel.PageNumber == inputLabel.PageNumber &&
                        testLabel.JobLabelNumber == inputLabel.JobLabelNumber)
                    {
                        return true;
                    }
                    break;
                // Half duplex only requires the job label number to move at least one step in the
                // direction of delta. For example, a front on page 2 with job label 4 matches a
                // back on page 3 with job label 5 or higher. A back on page 3 with job label 5
                // matches a front on page 2 with job label 4 or lower.
                case EDuplexType.Half:
                    if (testLabel.PageNumber == inputLabel.PageNumber + delta)
                    {
                        if (delta == 1)
                        {
                            if (testLabel.JobLabelNumber >= inputLabel.JobLabelNumber + delta)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (testLabel.JobLabelNumber <= inputLabel.JobLabelNumber + delta)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                // Both the page number and the job label number must move by exactly delta.
                case EDuplexType.None:
                    if (testLabel.PageNumber == inputLabel.PageNumber + delta &&
                        testLabel.JobLabelNumber == inputLabel.JobLabelNumber + delta)
                    {
                        return true;
                    }
                    break;
                // Uninitialized, or any other value, never pairs labels.
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// labelList and labelIdList must be non-null, since both are dereferenced without checks.
        /// Each selected row contributes its own PrintedLabelID and, if found, the ID of the blank
        /// page on the following page. If several selected labels share a page, that blank's ID is
        /// added once per label.
        /// </summary>
        public static List<int> GetRecordsAndBlankPages(IList labelIdList, IList labelList, IAbsorbGridRow rowHelper)
        {
            List<int> selProcIdList = new List<int>();
            for (int index = 0; index < labelList.Count; index++)
            {
                if (rowHelper == null || rowHelper.AbsorbRow(labelList[index]))
                {
                    ILabelDetails labelDetails = (rowHelper != null) ? rowHelper as ILabelDetails: labelList[index] as ILabelDetails;
                    if (labelDetails != null && labelIdList.Contains(labelDetails.PrintedLabelID))
                    {
                        selProcIdList.Add(labelDetails.PrintedLabelID);
                        // The blank lookup scans labelList directly rather than through rowHelper,
                        // so it only finds rows that are themselves ILabelDetails.
                        ILabelDetails blank = FindBlankPageLabel(labelList, labelDetails.PageNumber);
                        if (blank != null)
                        {
                            selProcIdList.Add(blank.PrintedLabelID);
                        }
                    }
                }
            }
            return selProcIdList;
        }

        /// <summary>
        /// Returns the first blank (job label 0) row on the page after pageNumber, for example page
        /// 5 when pageNumber is 4, or null if there is none.
        /// </summary>
        public static ILabelDetails FindBlankPageLabel(IList labelList, int pageNumber)
        {
            ILabelDetails details = null;
            for (int index = 0; index < labelList.Count; index++)
            {
                ILabelDetails aLabel = labelList[index] as ILabelDetails;
                if( aLabel != null && aLabel.JobLabelNumber == 0 && aLabel.PageNumber == pageNumber + 1)
                {
                    return aLabel;
                }
            }
            return details;
        }
    }
}
