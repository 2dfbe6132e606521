namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// A node of a parsed JSON text; Scan reads the node from scan.seed and moves seed past it.
    /// </summary>
    public interface IJsonNode
    {
        void Scan(Json.ScanObj scan);
    }
}
