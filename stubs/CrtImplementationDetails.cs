// Stand-in for the C++/CLI runtime support types that were linked into the original module,
// written from Module1's callers.
using System;
using System.Collections.Generic;

namespace CrtImplementationDetails
{
    /// <summary>
    /// How far one stage of the module's load has come.
    /// </summary>
    internal enum Progress
    {
        NotStarted,
        Started,
        Finished
    }

    /// <summary>
    /// A GCHandle kept as an IntPtr in the block's first 8 bytes (allocateHandle, freeHandle).
    /// </summary>
    internal struct pb
    {
        internal long handle;
    }

    /// <summary>
    /// The load's state, kept on the stack of the module initializer: the handle of the message
    /// that a load failure reports.
    /// </summary>
    internal struct LanguageSupport
    {
        internal pb _handle;
    }

    /// <summary>
    /// A type of this module, so that getThisModuleHandle can find the module.
    /// </summary>
    internal class ThisModule
    {
    }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A load failure during whose cleanup a second exception was thrown: the first is the inner
    /// exception, the second the nested one.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    /// <summary>
    /// Runs the module's unload handlers, last added first and each once, when the app domain
    /// unloads or the process exits.
    /// </summary>
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnload;
            AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnload;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (handlers)
            {
                handlers.Push(handler);
            }
        }

        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            lock (handlers)
            {
                while (handlers.Count > 0)
                {
                    handlers.Pop()(source, arguments);
                }
            }
        }
    }
}
