namespace OBSOpenApiService
{
  /// <summary>
  /// The kind of panel control an index becomes on the MFP screen (OpenApiControl.TypeControl).
  /// </summary>
  public enum InputControlType
  {
    String,
    Numeric,
    DateAndTime,
    StringSelection,
    DynamicSelection,
    SearchString
  }
}
