namespace OBSPluginProcessingIndexManagerPro
{
}
