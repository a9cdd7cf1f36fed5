using System;

namespace RunJobOrder
{
    using Zensaro.WorkflowFramework;

    /// <summary>
    /// Runs a job order file as the workflow host does: read it, verify its parameters, then run
    /// each parameter of each set in order, stopping at the first failure.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: RunJobOrder <job order file>");
                return 2;
            }

            var jobOrder = new JobOrderReader().ReadJobOrder(args[0]);
            var handler = new JobOrderFileHandler();
            var message = string.Empty;
            if (!handler.VerifyJobOrderParameters(jobOrder, ref message))
            {
                Console.WriteLine(message);
                return 1;
            }

            foreach (var parameterSet in jobOrder.ParameterSets)
            {
                foreach (var param in parameterSet.Parameters)
                {
                    message = string.Empty;
                    var ok = handler.ExecuteParameter(param, ref message);
                    Console.WriteLine("{0} {1} -> {2}: {3}", param.Action, param.Source, param.Destination, ok ? "ok" : message);
                    if (!ok)
                        return 1;
                }
            }
            return 0;
        }
    }
}
