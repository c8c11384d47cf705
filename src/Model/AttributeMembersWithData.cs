/*
 * Enumerates two attribute members-with-data values, numbered zero and one.
 */
namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum AttributeMembersWithData
    {
        NonLeafDataHidden = 0,
        NonLeafDataVisible = 1,
    }
}
