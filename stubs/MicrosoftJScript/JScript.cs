// Stand-in for Microsoft.JScript (not under Mono): Eval.JScriptEvaluate and VsaEngine.CreateEngine, the members the
// bill formulas use; the JavaScript itself is run by the Jint interpreter.
using System;

namespace Microsoft.JScript.Vsa
{
    /// <summary>A script engine: one Jint engine.</summary>
    public class VsaEngine
    {
        internal readonly Jint.Engine Engine = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}

namespace Microsoft.JScript
{
    using Microsoft.JScript.Vsa;

    public class Eval
    {
        /// <summary>Runs the source as JavaScript and returns its value (a double for a number); a script error throws (Jint's exception).</summary>
        public static object JScriptEvaluate(object source, VsaEngine engine)
        {
            return engine.Engine.Evaluate(Convert.ToString(source)).ToObject();
        }
    }
}
