using System;
using System.Collections.Generic;
using System.Threading;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Runs the calculations that the plugins register, one after the other in the order of
    /// registration, on a worker thread; Abort stops that thread.
    /// </summary>
    public class CalculationManager
    {
        private static readonly CalculationManager instance = new CalculationManager();
        private readonly List<KeyValuePair<string, Action>> calculations = new List<KeyValuePair<string, Action>>();
        private Thread thread;

        /// <summary>
        /// Raised on the worker thread when a run ends; the argument is the exception that ended it,
        /// a <see cref="ThreadAbortException"/> when it was aborted, or null.
        /// </summary>
        public event Action<Exception> Finished;

        public static CalculationManager Instance
        {
            get { return instance; }
        }

        public bool IsRunning
        {
            get { return thread != null && thread.IsAlive; }
        }

        /// <summary>
        /// Registers a calculation under a name; registering a name again replaces its calculation.
        /// </summary>
        public void Register(string name, Action calculation)
        {
            calculations.RemoveAll(c => c.Key == name);
            calculations.Add(new KeyValuePair<string, Action>(name, calculation));
        }

        /// <summary>
        /// Starts the registered calculations on a worker thread; does nothing while a run is going on.
        /// </summary>
        public void Start()
        {
            if (IsRunning)
            {
                return;
            }

            Action[] run = calculations.ConvertAll(c => c.Value).ToArray();
            thread = new Thread(() => Run(run)) { IsBackground = true, Name = "Calculation" };
            thread.Start();
        }

        public void Abort()
        {
            Thread running = thread;
            if (running != null && running.IsAlive)
            {
                running.Abort();
            }
        }

        private void Run(Action[] run)
        {
            Exception failure = null;
            try
            {
                foreach (Action calculation in run)
                {
                    calculation();
                }
            }
            catch (ThreadAbortException aborted)
            {
                failure = aborted;
                Thread.ResetAbort();
            }
            catch (Exception exception)
            {
                failure = exception;
            }

            Finished?.Invoke(failure);
        }
    }
}
