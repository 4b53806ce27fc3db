using Seagull.Repository;

namespace PrintStation
{
    /// <summary>Builds the information text a library item shows in its tooltip.</summary>
    public interface IDocumentInformationFormatter
    {
        string GenerateDocumentInformation(RepositoryItem item);
    }
}
