/*
 * Base for input plugins that push documents to a single observer. register replaces the observer,
 * unregister clears it whatever argument is passed, and sendFilesToRunTime forwards to
 * observer.update, so register must be called first.
 */
using System.Collections.Generic;
using System.Globalization;

namespace DRADEZA
{
    public abstract class PluginInput : Plugin
    {
        protected IObserver observer;
        //Culture to have the logs in english or french.
        public CultureInfo Culture;

        public void register(IObserver observer)
        {
            this.observer = observer;
        }

        public void unregister(IObserver observer)
        {
            this.observer = null;
        }

        public void sendFilesToRunTime(List<Document> documents)
        {
            observer.update(documents);
        }
    }
}
