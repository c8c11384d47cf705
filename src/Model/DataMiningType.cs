/*
 * Enumerates the five data types that data mining values can take.
 */
namespace Ixvatro.Biml.SsasEmitter.Model 
{
    public enum DataMiningType 
    {
        Text,

        Long,

        Boolean,

        Double,

        Date
    }
}
