using ACRODISTXLib;

/// <summary>The PDF converter (Acrobat Distiller); its instance is null where none is installed.</summary>
public class Distiller
{
    public Distiller()
    {
        if (PdfDistillerClass.IsInstalled)
            DistillerInstance = new PdfDistillerClass();
    }

    public object DistillerInstance { get; private set; }
}
