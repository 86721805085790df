/*
 * Base for observers that receive document lists through update and carry a timer.
 */
using System;
using System.Collections.Generic;
using DRADEZA;

namespace DRADEZA
{
    public abstract class IObserver
    {
        public System.Timers.Timer timerInput;

        public abstract void update(System.Collections.Generic.List<Document> documents);
    }
}
