namespace Ixvatro.Biml.SsasEmitter.Model
{
    /// <summary>
    /// Enumerates five attribute instance selection values numbered zero through four.
    /// </summary>
    public enum AttributeInstanceSelection
    {
        None = 0,
        DropDown = 1,
        List = 2,
        FilteredList = 3,
        MandatoryFilter = 4,
    }
}
