/*
 * Enumerates the seven data mining algorithms that can be chosen, with underscores separating the
 * words of each member name.
 */
using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasEmitter.Model
{
    public enum DataMiningAlgorithm
    {
        Microsoft_Association_Rules,

        Microsoft_Clustering,

        Microsoft_Decision_Trees,

        Microsoft_Linear_Regression,

        Microsoft_Logistic_Regression,

        Microsoft_Naive_Bayes,

        Microsoft_Neural_Network
    }
}
