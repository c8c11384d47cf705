/*
 * Converts an optional proactive caching node into an emitter ProactiveCaching attached to the
 * given parent, returning null when the node is null. Intervals and latency are copied as they
 * are, the storage and online-mode enums are converted, and the source is delegated to
 * ProactiveCachingSourceTranslator.
 */
using System;
using Ixvatro.Biml.SsasEmitter.Model;
using Ixvatro.Languages.Biml.Cube;

namespace Ixvatro.Biml.SsasEmitter.Translators
{
    internal static class ProactiveCachingTranslator
    {
        public static ProactiveCaching ToEmitterModel(AstProactiveCachingNode astProactiveCachingNode, Flow.FlowFramework.Model.IFrameworkItem parentEmitterNode)
        {
            ProactiveCaching proactiveCaching = null;
            // A null input yields null, and no object is created. The cube, measure group and
            // partition translators assign the result directly without checking.
            if (astProactiveCachingNode != null)
            {
                proactiveCaching = new ProactiveCaching(parentEmitterNode);
                proactiveCaching.AggregationStorage = EnumTranslator.Convert<Languages.Biml.Cube.StorageType, Model.StorageType>(astProactiveCachingNode.AggregationStorage);
                proactiveCaching.Enabled = astProactiveCachingNode.Enabled;
                proactiveCaching.ForceRebuildInterval = astProactiveCachingNode.ForceRebuildInterval;
                proactiveCaching.OnlineMode = EnumTranslator.Convert<Languages.Biml.Cube.ProactiveCachingOnlineMode, Model.ProactiveCachingOnlineMode>(astProactiveCachingNode.OnlineMode);
                proactiveCaching.SilenceInterval = astProactiveCachingNode.SilenceInterval;
                proactiveCaching.SilenceOverrideInterval = astProactiveCachingNode.SilenceOverrideInterval;
                proactiveCaching.Latency = astProactiveCachingNode.Latency;
                // The source is translated last, with the new proactiveCaching as its parent, so
                // that object must already exist.
                proactiveCaching.Source = ProactiveCachingSourceTranslator.ToEmitterModel(astProactiveCachingNode.Source, proactiveCaching);
            }
            return proactiveCaching;
        }
    }
}
