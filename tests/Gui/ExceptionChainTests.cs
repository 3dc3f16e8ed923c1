/*
 * Tests the order in which ExceptionManager's head handlers run, their removal and null rejection,
 * and how domain-level unhandled exceptions reach them. The handlers are static state, so each
 * test removes what it added in a finally block. Each handler sets Handled, so the error window at
 * the tail is never reached. The last test checks that ThreadApartmentCall passes an action's
 * exception back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GUI.Exceptions;
using GUI.Resources;
using Xunit;

namespace Tests.Gui
{
    /// <summary>
    /// ExceptionManager's chain of handlers. Each test handles every exception in a head handler, so
    /// the error window at the tail is never reached.
    /// </summary>
    public class ExceptionChainTests
    {
        [Fact]
        public void HeadHandlersRunNewestFirstUntilOneHandles()
        {
            var calls = new List<string>();
            // This handler is added first but runs last, because the newest head handler runs
            // first. Setting Handled here stops the chain.
            ExceptionHandler last = args => { calls.Add("last:" + args.Exception.MessageException); args.Handled = true; };
            // This handler does not set Handled, so the chain goes on to the older handler.
            ExceptionHandler first = args => calls.Add("first");
            ExceptionManager.AddHeadHandler(last);
            ExceptionManager.AddHeadHandler(first);
            try
            {
                ExceptionManager.HandleException(new InvalidOperationException("boom"));
                Assert.Equal(new[] { "first", "last:boom" }, calls);

                calls.Clear();
                ExceptionManager.RemoveHandler(first);
                ExceptionManager.HandleException(new InvalidOperationException("again"));
                Assert.Equal(new[] { "last:again" }, calls);
            }
            finally
            {
                // first was already removed above. Removing it again does not throw, so the same
                // cleanup works whether or not the try block ran to its end.
                ExceptionManager.RemoveHandler(first);
                ExceptionManager.RemoveHandler(last);
            }
            // A null handler is rejected when it is added.
            Assert.Throws<ArgumentNullException>(() => ExceptionManager.AddHeadHandler(null));
        }

        [Fact]
        public void DomainExceptionsThatAreNoExceptionsAreWrapped()
        {
            var messages = new List<string>();
            ExceptionHandler handler = args => { messages.Add(args.Exception.MessageException); args.Handled = true; };
            ExceptionManager.AddHeadHandler(handler);
            try
            {
                // An exception payload keeps its own message. A string payload is wrapped with the
                // string as its message. A null payload gives the resource's unknown-exception
                // text, as the final assert lists.
                ExceptionManager.Domain_UnhandledException(null, new UnhandledExceptionEventArgs(new ArgumentException("arg"), false));
                ExceptionManager.Domain_UnhandledException(null, new UnhandledExceptionEventArgs("text", false));
                ExceptionManager.Domain_UnhandledException(null, new UnhandledExceptionEventArgs(null, false));
            }
            finally
            {
                ExceptionManager.RemoveHandler(handler);
            }
            Assert.Equal(new[] { "arg", "text", ExceptionResource.UnknownExceptionOccured }, messages);
        }

        [Fact]
        public void ThreadApartmentCallPassesTheActionsExceptionBack()
        {
            // Picks the apartment state that the test thread does not have, so the action cannot
            // simply run on the calling thread in its current state.
            var other = Thread.CurrentThread.GetApartmentState() == ApartmentState.STA ? ApartmentState.MTA : ApartmentState.STA;
            Assert.Throws<InvalidOperationException>(() => ThreadApartmentCall.Run(other, () => { throw new InvalidOperationException("x"); }));
        }
    }
}
