// Stand-in for the Biml language model's target platforms (Ixvatro.Languages.Biml.Platform).
namespace Ixvatro.Languages.Biml.Platform
{
    public enum SsasVersion
    {
        Ssas2008,
        Ssas2012,
        Ssas2014,
        Ssas2016
    }
}
