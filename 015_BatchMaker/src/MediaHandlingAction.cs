using System;

namespace BatchMaker
{
	/// <summary>
	/// MediaHandlingAction (Actions - management of the support)
	/// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public enum MediaHandlingAction
	{
		// Parameters of the driver
  		btMHDriverSettings              = 0,

		// Page break
  		btMHPageBreak                   = 1,

		// Pause
  		btMHPause                       = 2,

		// Waiting to let the operator remove the label
  		btMHWaitForLabelTakenSensor     = 3,

		// Cut and Pause
  		btMHCutAndPause                 = 4,

		// Cut
  		btMHCut                         = 5,
	}
}
