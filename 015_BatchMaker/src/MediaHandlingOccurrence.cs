/*
 * Lists the points at which media handling can occur; each member has an explicit value from zero
 * to five.
 */
using System;

namespace BatchMaker
{
	/// <summary>
	/// Summary description for MediaHandlingOccurrence.
	/// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public enum MediaHandlingOccurrence
	{
		btMHAtEndOfPrintJob	           = 0,
		btMHAfterEveryPage	           = 1,
		btMHAfterEveryRecord		   = 2,
		btMHAfterIdenticalCopies       = 3,
		btMHAfterDataChange	           = 4,
		btMHAfterNumberOfLabels        = 5
	}
}
