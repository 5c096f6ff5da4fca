using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Interfaces;
using SureCheck.Models;
using SureCheck.WcfService.ContextData;
using ToolFrameworkPackage;

namespace SureCheckServer.Packets
{
    /// <summary>
    /// The sessions pipe's requests. WCF makes a service instance per channel, so the sessions are
    /// kept for all instances.
    /// </summary>
    public class PipeServerSessions
    {
        private static readonly ConcurrentDictionary<string, SessionModel> sessions = new ConcurrentDictionary<string, SessionModel>();

        private readonly ToolFramework framework;

        public PipeServerSessions(ToolFramework framework)
        {
            this.framework = framework;
        }

        public IEnumerable<SessionModel> Get()
        {
            return sessions.Values.ToList();
        }

        /// <summary>
        /// The session with this id, or null.
        /// </summary>
        public SessionModel Get(string id)
        {
            return id != null && sessions.TryGetValue(id, out SessionModel session) ? session : null;
        }

        /// <summary>
        /// Starts a session that runs the loaded tools with these ids, one after another, and
        /// returns it at once. An id that no tool has ends Aborted. The session id, or the
        /// session's own id when none is given, and the launch point go with the results to the
        /// history.
        /// </summary>
        public SessionModel Post(IEnumerable<ToolStatus> tests, string sessionId, int launchPoint)
        {
            var statuses = tests.Select(test => new ToolStatus
            {
                Id = test.Id,
                Name = FindTool(test.Id)?.ToolName ?? test.Name ?? test.Id.ToString(),
                State = State.NotStarted,
                Instances = new List<string>()
            }).ToList();

            var session = new SessionModel
            {
                Url = Guid.NewGuid().ToString(),
                StartTime = DateTime.Now,
                Status = new Status { Executing = true, PercentComplete = 0, Statuses = statuses }
            };
            var context = new SessionContext { SessionId = sessionId ?? session.Url, LaunchPoint = launchPoint };

            sessions[session.Url] = session;
            CancellationToken token = framework.CancellationToken;
            Task.Run(() => Run(session, context, token));
            return session;
        }

        private void Run(SessionModel session, SessionContext context, CancellationToken token)
        {
            var results = new List<ITestResult>();
            var statuses = session.Status.Statuses;

            try
            {
                for (int i = 0; i < statuses.Count; i++)
                {
                    ITool tool = FindTool(statuses[i].Id);
                    if (tool == null)
                    {
                        statuses[i].State = State.Aborted;
                    }
                    else
                    {
                        statuses[i].State = State.Running;
                        List<ITestResult> toolResults = framework.Run(tool, token);
                        statuses[i].Instances = toolResults.Select(r => r.Instance).ToList();
                        statuses[i].State = GetState(toolResults);
                        results.AddRange(toolResults);
                    }
                    session.Status.PercentComplete = (i + 1) * 100 / statuses.Count;
                }

                framework.History.LogReading(results, context);
            }
            catch (Exception e)
            {
                framework.FireExceptionRaised("PipeServerSessions", e.Message, e);
            }
            finally
            {
                session.Status.PercentComplete = 100;
                session.Status.Executing = false;
            }
        }

        /// <summary>
        /// A failed instance fails the tool; otherwise the first instance that did not pass gives
        /// its state. A tool with no result was aborted.
        /// </summary>
        private static State GetState(List<ITestResult> results)
        {
            if (results.Count == 0)
            {
                return State.Aborted;
            }
            if (results.Any(r => r.ExecutionState == State.ExecutionFailed))
            {
                return State.ExecutionFailed;
            }
            return results.Select(r => r.ExecutionState).Where(s => s != State.ExecutionPassed).DefaultIfEmpty(State.ExecutionPassed).First();
        }

        private ITool FindTool(Guid id)
        {
            lock (framework.ToolLoader.ToolContextDictionary)
            {
                return framework.ToolLoader.ToolContextDictionary.TryGetValue(id, out ToolContext context) ? context.Tool : null;
            }
        }
    }
}
