using System;

namespace BatchMaker
{
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum PagesTypePageLabelObjectSubStringType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Screen Data")]
        ScreenData,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Database Field")]
        DatabaseField,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        Time,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Label Object String")]
        LabelObjectString,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Printer Code Template Field")]
        PrinterCodeTemplateField,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Visual Basic Script")]
        VisualBasicScript,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prompt At Print")]
        PromptAtPrint,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Disk Wizard")]
        DiskWizard,
    }
    
    /// <remarks/>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum PagesTypePageMediaHandlingAction {
        
        /// <remarks/>
        Pause,
        
        /// <remarks/>
        WaitForLabelTakenSensor,
        
        /// <remarks/>
        Cut,
        
        /// <remarks/>
        CutAndPause,
    }

    /// <remarks/>
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum PagesTypePageStatus {
        
        /// <remarks/>
        Spooled,
        
        /// <remarks/>
        Printed,
        
        /// <remarks/>
        Failed,
        
        /// <remarks/>
        Unknown,
    }
    
}
