// Stand-in for the Biml compiler host's phase kernel (Ixvatro.Flow.FlowFramework.Engine.Kernel): phases and the context they run in.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Flow.FlowFramework.Engine.Kernel
{
    /// <summary>What a running workflow shares with its phases.</summary>
    public class RunnableContext
    {
        public RunnableContext(ValidationReporter validationReporter)
        {
            ValidationReporter = validationReporter;
        }

        public ValidationReporter ValidationReporter { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PhaseFriendlyNameAttribute : Attribute
    {
        public PhaseFriendlyNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>A compiler phase: takes the IR of its predecessor and returns the IR for its successor.</summary>
    public abstract class BasicPhase
    {
        protected BasicPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
        {
            WorkflowUniqueName = workflowUniqueName;
            RunnableContext = runnableContext;
            Condition = condition;
        }

        public virtual string Name => GetType().Name;

        /// <summary>The type of IR the phase accepts.</summary>
        public virtual Type InputIRType => typeof(IIR);

        public string WorkflowUniqueName { get; }

        public RunnableContext RunnableContext { get; }

        /// <summary>The name of a compiler setting that must be present for the phase to run; none when empty.</summary>
        public string Condition { get; }

        public abstract IIR Execute(IIR predecessorIR);

        public bool EvaluateCondition(IIR predecessorIR)
        {
            return string.IsNullOrEmpty(Condition) || (predecessorIR?.CompilerSettings != null && predecessorIR.CompilerSettings.ContainsKey(Condition));
        }

        /// <summary>True when the setting DisabledPhases (names separated by commas) names this phase.</summary>
        public bool IsPhaseDisabled(IDictionary<string, object> settings)
        {
            if (settings == null || !settings.TryGetValue("DisabledPhases", out var disabledPhases) || disabledPhases == null)
            {
                return false;
            }

            return disabledPhases.ToString().Split(',').Select(p => p.Trim()).Contains(Name, StringComparer.Ordinal);
        }
    }
}
