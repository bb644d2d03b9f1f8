// Stand-in for DesperateDevs (Entitas' MIT helper libraries): fabl loggers, ObjectPool and a main-thread Dispatcher.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DesperateDevs.Logging {

    /// <summary>
    /// This stub prints every message to the console unconditionally. The DesperateDevs fabl logger
    /// checks a log level first and hands messages to registered appenders rather than writing them
    /// itself.
    /// </summary>
    public class Logger {
        public readonly string name;

        public Logger(string name) {
            this.name = name;
        }

        public void Debug(string message) {
            Console.WriteLine("[DEBUG] " + name + ": " + message);
        }

        public void Warn(string message) {
            Console.WriteLine("[WARN] " + name + ": " + message);
        }

        public void Error(string message) {
            Console.WriteLine("[ERROR] " + name + ": " + message);
        }
    }

#pragma warning disable CS8981
    public static class fabl {
        static readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();

        public static Logger GetLogger(string name) {
            lock (_loggers) {
                if (!_loggers.TryGetValue(name, out var logger)) {
                    logger = new Logger(name);
                    _loggers.Add(name, logger);
                }
                return logger;
            }
        }
    }
}

namespace DesperateDevs.Utils {

    public class ObjectPool<T> {
        readonly Func<T> _factoryMethod;
        readonly Action<T> _resetMethod;
        readonly Stack<T> _objectPool = new Stack<T>();

        public ObjectPool(Func<T> factoryMethod, Action<T> resetMethod = null) {
            _factoryMethod = factoryMethod;
            _resetMethod = resetMethod;
        }

        public T Get() {
            return _objectPool.Count == 0 ? _factoryMethod() : _objectPool.Pop();
        }

        public void Push(T obj) {
            _resetMethod?.Invoke(obj);
            _objectPool.Push(obj);
        }
    }
}

namespace DesperateDevs.Threading {

    public class Dispatcher {
        public readonly Thread thread;
        readonly List<Action> _actions = new List<Action>();

        public Dispatcher(Thread thread) {
            this.thread = thread;
        }

        public void Queue(Action action) {
            lock (_actions) {
                _actions.Add(action);
            }
        }

        public void Run() {
            if (Thread.CurrentThread != thread) {
                throw new InvalidOperationException("Dispatcher.Run must be called on thread '" + thread.Name + "'.");
            }
            Action[] actions;
            lock (_actions) {
                actions = _actions.ToArray();
                _actions.Clear();
            }
            foreach (var action in actions) {
                action();
            }
        }
    }
}
