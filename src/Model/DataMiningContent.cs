/*
 * Chooses whether data mining content is treated as discrete or continuous.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum DataMiningContent
    {
        Discrete,

        Continuous
    }
}
