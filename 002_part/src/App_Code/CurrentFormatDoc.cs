using System.Web.SessionState;
using Seagull.BarTender.Print;

/// <summary>The format one wizard page works on, kept in the session under its page's FormatGUID.</summary>
public class CurrentFormatDoc
{
    private readonly HttpSessionState m_session;

    public CurrentFormatDoc(HttpSessionState session, string formatGuid)
    {
        m_session = session;
        FormatGUID = formatGuid;
    }

    public string FormatGUID { get; private set; }

    public LabelFormat Get()
    {
        return (LabelFormat)m_session["CurrentFormatDoc" + FormatGUID];
    }

    public void Set(LabelFormat format)
    {
        m_session["CurrentFormatDoc" + FormatGUID] = format;
    }
}
