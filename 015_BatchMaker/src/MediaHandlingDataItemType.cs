/*
 * Lists three kinds of media handling data item, with explicit values from zero to two.
 */
using System;

namespace BatchMaker
{
	/// <summary>
	/// Summary description for MediaHandlingDataItemType.
	/// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MediaHandlingDataItemType
	{
		btMHDatabaseField	      = 0,
		btMHNamedSubString	      = 1,
		btMHNamedObject		      = 2
	}
}
