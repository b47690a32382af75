/*
 * Encodes the task lifecycle as combinations of JalderiaTaskState flags, using static methods
 * only. StateTransit maps a current state plus a JalderiaTaskCommand to the next state, and
 * IsStateValid checks a state against the validStates table. IsStateReachable answers whether one
 * state can still lead to another. The methods do not call one another, so callers combine them,
 * for example transiting and then validating. Under Running, the CancelPending, PausePending and
 * ContinuePending flags are requests that a later Commit settles.
 */
namespace Jalderia.Common
{
    /// <summary>
    /// Holds no per-instance data; the protected static table is the only shared state, and derived
    /// classes see the same array.
    /// </summary>
    public class JalderiaTaskStateMachine
    {
        // Fields
        protected static JalderiaTaskState[] validStates = new JalderiaTaskState[] { 
            
            JalderiaTaskState.Created,

            JalderiaTaskState.Submitted,
            JalderiaTaskState.Submitted | JalderiaTaskState.Paused,
            JalderiaTaskState.Submitted | JalderiaTaskState.Canceled,
            JalderiaTaskState.Submitted | JalderiaTaskState.Dequeued | JalderiaTaskState.Paused,

            JalderiaTaskState.Running,
            JalderiaTaskState.Running | JalderiaTaskState.CancelPending,
            JalderiaTaskState.Running | JalderiaTaskState.PausePending,
            JalderiaTaskState.Running | JalderiaTaskState.Paused,
            JalderiaTaskState.Running | JalderiaTaskState.ContinuePending,
            JalderiaTaskState.Running | JalderiaTaskState.Expired,

            JalderiaTaskState.Finished,
            JalderiaTaskState.Finished | JalderiaTaskState.Canceled,
            JalderiaTaskState.Finished | JalderiaTaskState.Expired,
            JalderiaTaskState.Finished | JalderiaTaskState.Failed,

            JalderiaTaskState.Retrying,
            JalderiaTaskState.Retrying | JalderiaTaskState.Paused,
            JalderiaTaskState.Retrying | JalderiaTaskState.Canceled
        };

        // Methods
        public static bool IsStateValid(JalderiaTaskState state)
        {
            // Compares for exact equality with each listed combination, so a mix missing from
            // validStates, such as Running | Canceled, is invalid even though each flag appears on
            // its own.
            for (int index = 0; index < validStates.Length; index++)
            {
                if (state == validStates[index])
                {
                    return true;
                }
            }
            // Reached only when none of the eighteen table entries matched.
            return false;
        }

        /// <summary>
        /// Branches on the initial state's main flag in the order Submitted, Running, Finished,
        /// Retrying, and a state carrying more than one of them takes the first matching branch.
        /// Targets are compared bitwise, so several tests ask whether the target uses only bits
        /// from an allowed set.
        /// </summary>
        public static bool IsStateReachable(JalderiaTaskState initialState, JalderiaTaskState stateToReach)
        {
            // A target made only of bits already set in the initial state counts as reached. For
            // example, Running is reachable from Running | CancelPending here, before the cancel
            // rule below is consulted.
            if ((initialState & stateToReach) == stateToReach)
            {
                return true;
            }
            // A created task can still reach every state.
            if (initialState == JalderiaTaskState.Created)
            {
                return true;
            }
            if ((initialState & JalderiaTaskState.Submitted) == JalderiaTaskState.Submitted)
            {
                // Plain Submitted or any paused submitted form, including Submitted | Dequeued |
                // Paused, may reach anything except exactly Created.
                if ((initialState == JalderiaTaskState.Submitted) || ((initialState & JalderiaTaskState.Paused) == JalderiaTaskState.Paused))
                {
                    return (stateToReach != JalderiaTaskState.Created);
                }
                // What remains is the canceled form. Submitted | Canceled reaches only targets
                // built from Finished and Canceled, so Finished | Canceled yields true while
                // Running yields false.
                return (((initialState & JalderiaTaskState.Canceled) == JalderiaTaskState.Canceled) && ((stateToReach & (JalderiaTaskState.Finished | JalderiaTaskState.Canceled)) == stateToReach));
            }
            if ((initialState & JalderiaTaskState.Running) == JalderiaTaskState.Running)
            {
                // CancelPending is tested before Expired, so a state carrying both follows the
                // cancel rule.
                if ((initialState & JalderiaTaskState.CancelPending) == JalderiaTaskState.CancelPending)
                {
                    // A pending cancel can end only in Finished, Canceled or both.
                    return ((stateToReach & (JalderiaTaskState.Finished | JalderiaTaskState.Canceled)) == stateToReach);
                }
                if ((initialState & JalderiaTaskState.Expired) == JalderiaTaskState.Expired)
                {
                    // An expired run can end only in Finished, Expired or both, which matches what
                    // Finish and Fail produce from Running | Expired.
                    return ((stateToReach & (JalderiaTaskState.Finished | JalderiaTaskState.Expired)) == stateToReach);
                }
                // Other running forms, including PausePending, Paused and ContinuePending, may
                // reach anything except exactly Created.
                return (stateToReach != JalderiaTaskState.Created);
            }
            if ((initialState & JalderiaTaskState.Finished) == JalderiaTaskState.Finished)
            {
                // Finished states reach only subsets of themselves. This is the same test as at
                // the top, so a finished state that gets this far returns false.
                return ((initialState & stateToReach) == stateToReach);
            }
            if ((initialState & JalderiaTaskState.Retrying) == JalderiaTaskState.Retrying)
            {
                // Retrying forms mirror the Submitted rules: plain or paused retries reach
                // anything but Created, while Retrying | Canceled reaches only targets built from
                // Finished and Canceled.
                if ((initialState == JalderiaTaskState.Retrying) || ((initialState & JalderiaTaskState.Paused) == JalderiaTaskState.Paused))
                {
                    return (stateToReach != JalderiaTaskState.Created);
                }
                return (((initialState & JalderiaTaskState.Canceled) == JalderiaTaskState.Canceled) && ((stateToReach & (JalderiaTaskState.Finished | JalderiaTaskState.Canceled)) == stateToReach));
            }
            // States with none of the four main flags reach nothing beyond what the subset test at
            // the top allowed.
            return false;
        }

        /// <summary>
        /// Each command checks the current state against exact values or flag masks in the written
        /// order, and the first match sets taskNewState and returns true. Unmatched pairs fall
        /// through to the end and return false, so callers must test the return value before using
        /// taskNewState.
        /// </summary>
        public static bool StateTransit(JalderiaTaskState taskCurrentState, JalderiaTaskCommand taskCommand, out JalderiaTaskState taskNewState)
        {
            if (taskCommand == JalderiaTaskCommand.Submit)
            {
                // Submit only submits a freshly created task.
                if (taskCurrentState == JalderiaTaskState.Created)
                {
                    taskNewState = JalderiaTaskState.Submitted;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Pause)
            {
                // Pause applies only to the three plain states. A running task gets PausePending
                // rather than Paused, which leaves the actual pause to a later Commit.
                if (taskCurrentState == JalderiaTaskState.Submitted)
                {
                    taskNewState = JalderiaTaskState.Submitted | JalderiaTaskState.Paused;
                    return true;
                }
                if (taskCurrentState == JalderiaTaskState.Running)
                {
                    taskNewState = JalderiaTaskState.Running | JalderiaTaskState.PausePending;
                    return true;
                }
                if (taskCurrentState == JalderiaTaskState.Retrying)
                {
                    taskNewState = JalderiaTaskState.Retrying | JalderiaTaskState.Paused;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Cancel)
            {
                // The if/else-if chain picks one branch by the first main flag found, so a
                // Submitted-bearing state never reaches the Running or Retrying checks even when
                // its cancel is refused. Every submitted form except Submitted | Canceled becomes
                // Submitted | Canceled, paused or dequeued ones included, and a second cancel
                // fails.
                if ((taskCurrentState & JalderiaTaskState.Submitted) == JalderiaTaskState.Submitted)
                {
                    if (taskCurrentState != (JalderiaTaskState.Submitted | JalderiaTaskState.Canceled))
                    {
                        taskNewState = JalderiaTaskState.Submitted | JalderiaTaskState.Canceled;
                        return true;
                    }
                }
                else if ((taskCurrentState & JalderiaTaskState.Running) == JalderiaTaskState.Running)
                {
                    // An expired run cannot be cancelled. Any other running form, including one
                    // that is already CancelPending, becomes Running | CancelPending.
                    if ((taskCurrentState & JalderiaTaskState.Expired) != JalderiaTaskState.Expired)
                    {
                        taskNewState = JalderiaTaskState.Running | JalderiaTaskState.CancelPending;
                        return true;
                    }
                }
                else if (((taskCurrentState & JalderiaTaskState.Retrying) == JalderiaTaskState.Retrying) && (taskCurrentState != (JalderiaTaskState.Retrying | JalderiaTaskState.Canceled)))
                {
                    // Retrying forms other than Retrying | Canceled become Retrying | Canceled, so
                    // a paused retry can be cancelled as well.
                    taskNewState = JalderiaTaskState.Retrying | JalderiaTaskState.Canceled;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Continue)
            {
                // Both paused submitted forms resume to plain Submitted, which also drops the
                // Dequeued mark.
                if ((taskCurrentState == (JalderiaTaskState.Submitted | JalderiaTaskState.Paused)) || (taskCurrentState == (((JalderiaTaskState.Submitted | JalderiaTaskState.Dequeued) | JalderiaTaskState.Paused))))
                {
                    taskNewState = JalderiaTaskState.Submitted;
                    return true;
                }
                // A pause that has not yet been committed is withdrawn, returning straight to
                // Running.
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.PausePending))
                {
                    taskNewState = JalderiaTaskState.Running;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.Paused))
                {
                    // A committed pause takes two steps to resume: Continue gives ContinuePending,
                    // and a later Commit gives plain Running.
                    taskNewState = JalderiaTaskState.Running | JalderiaTaskState.ContinuePending;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Retrying | JalderiaTaskState.Paused))
                {
                    taskNewState = JalderiaTaskState.Retrying;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Commit)
            {
                // Commit settles whatever request is pending. On plain Running it succeeds without
                // change, so a Commit with nothing pending is not refused.
                if (taskCurrentState == JalderiaTaskState.Running)
                {
                    taskNewState = JalderiaTaskState.Running;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.CancelPending))
                {
                    // For example, Cancel on Running gives Running | CancelPending, and Commit
                    // then gives Finished | Canceled.
                    taskNewState = JalderiaTaskState.Finished | JalderiaTaskState.Canceled;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.PausePending))
                {
                    // The pause becomes real only here; Continue then needs the ContinuePending
                    // round trip described above.
                    taskNewState = JalderiaTaskState.Running | JalderiaTaskState.Paused;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.ContinuePending))
                {
                    taskNewState = JalderiaTaskState.Running;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Run)
            {
                if (taskCurrentState == JalderiaTaskState.Submitted)
                {
                    taskNewState = JalderiaTaskState.Running;
                    return true;
                }
                // A task cancelled while submitted finishes as canceled when Run reaches it,
                // instead of starting.
                if (taskCurrentState == (JalderiaTaskState.Submitted | JalderiaTaskState.Canceled))
                {
                    taskNewState = JalderiaTaskState.Finished | JalderiaTaskState.Canceled;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Submitted | JalderiaTaskState.Paused))
                {
                    // A paused submission is not started. It keeps Paused and gains Dequeued, and
                    // Continue later turns it back into plain Submitted.
                    taskNewState = ((JalderiaTaskState.Submitted | JalderiaTaskState.Dequeued) | JalderiaTaskState.Paused);
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Retry)
            {
                // Retry moves only plain Submitted or plain Running into Retrying; paused,
                // canceled or pending forms are refused.
                if (taskCurrentState == JalderiaTaskState.Submitted)
                {
                    taskNewState = JalderiaTaskState.Retrying;
                    return true;
                }
                if (taskCurrentState == JalderiaTaskState.Running)
                {
                    taskNewState = JalderiaTaskState.Retrying;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Revert)
            {
                if (taskCurrentState == JalderiaTaskState.Retrying)
                {
                    // Revert returns a retrying task to the submitted side and keeps Paused if it
                    // was set.
                    taskNewState = JalderiaTaskState.Submitted;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Retrying | JalderiaTaskState.Paused))
                {
                    taskNewState = JalderiaTaskState.Submitted | JalderiaTaskState.Paused;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Expire)
            {
                if (taskCurrentState == JalderiaTaskState.Running)
                {
                    // Expire marks only a plain running task; running forms that are pending or
                    // paused cannot expire.
                    taskNewState = JalderiaTaskState.Running | JalderiaTaskState.Expired;
                    return true;
                }
            }
            else if (taskCommand == JalderiaTaskCommand.Finish)
            {
                if (taskCurrentState == JalderiaTaskState.Running)
                {
                    taskNewState = JalderiaTaskState.Finished;
                    return true;
                }
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.Expired))
                {
                    taskNewState = JalderiaTaskState.Finished | JalderiaTaskState.Expired;
                    return true;
                }
                // Any other running form, such as one with a pending request or Paused, finishes
                // as plain Finished and drops those flags. Running | Expired is matched above
                // first, so it keeps Expired.
                if ((taskCurrentState & JalderiaTaskState.Running) == JalderiaTaskState.Running)
                {
                    taskNewState = JalderiaTaskState.Finished;
                    return true;
                }
            }
            else if ((taskCommand == JalderiaTaskCommand.Fail) && ((taskCurrentState & JalderiaTaskState.Finished) == JalderiaTaskState.Created))
            {
                // Fail is accepted only when masking the current state with Finished equals
                // Created. An expired run keeps Expired as its outcome instead of Failed.
                if (taskCurrentState == (JalderiaTaskState.Running | JalderiaTaskState.Expired))
                {
                    taskNewState = JalderiaTaskState.Finished | JalderiaTaskState.Expired;
                }
                else
                {
                    taskNewState = JalderiaTaskState.Finished | JalderiaTaskState.Failed;
                }
                return true;
            }
            // The out parameter must be assigned on every path. The false return, not this value,
            // is what tells the caller that the command was refused.
            taskNewState = JalderiaTaskState.Failed;
            return false;
        }
    }
}
