/*
 * Static entry point for the debug panel. Instance asks the service manager for the debug service
 * on every read. Init requests the console service and then the debug service, so both are
 * obtained up front.
 */
using System;
using SRDebugger.Services;
using SRDebugger.Services.Implementation;
using SRF.Components;
using SRF.Service;
using UnityEngine;

namespace SRDebugger
{
    /// <summary>
    /// Main entry point for initialzing and using SRDebugger.
    /// </summary>
    public static class SRDebug
    {
        /// <summary>
        /// Gets the instance of the <see cref="IDebugService" />
        /// </summary>
        public static IDebugService Instance { get { return SRServiceManager.GetService<IDebugService>(); } }

        /// <summary>
        /// Gets the current version of SRDebugger.
        /// </summary>
        public const string Version = "1.8.2";

        /// <summary>
        /// Initializes SRDebugger.
        /// </summary>
        public static void Init()
        {
            // The results are discarded; these calls serve only to obtain each service at init.
            SRServiceManager.GetService<IConsoleService>();
            SRServiceManager.GetService<IDebugService>();
        }
    }
}
