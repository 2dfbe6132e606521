
/// <summary>
/// Marks the photo wall windows and frames that load photos through the photo loader.
/// </summary>
public interface INeedPhotoLoaderHelp
{
}
