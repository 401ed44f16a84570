/*
 * Defines an abstract runner that gets data from a subclass, turns it into a request, and passes
 * that request to an HTTP function supplied by the caller.
 */
using System;
using PelvaTro.Shared.DataService;

namespace M4G.GoogleApiWorker
{
    public abstract class ActionBaseRunner<TContext>
    {
        public ActionBaseRunner(TContext ctx)
        {
        }
        public abstract CustomHttpRequest FormRequest(dynamic body);

        public abstract dynamic FormData();

        public string Process(Func<CustomHttpRequest, string> httpAction)
        {
            // FormData runs first, and its result becomes the body given to FormRequest.
            var request = FormRequest(FormData());
            return httpAction(request);
        }
    }
}
