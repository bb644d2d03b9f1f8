// Stand-in for Firebase Messaging: token and messages reach subscribers; RaiseToken/RaiseMessage let the host or tests deliver them.
using System;

namespace Firebase.Messaging {
    public sealed class FirebaseMessage {
        public string MessageId { get; set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs {
        public string Token { get; private set; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs {
        public FirebaseMessage Message { get; private set; }
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
    }

    // Like the SDK, a token that arrives before anyone listens is kept and delivered to the first
    // subscriber.
    public static class FirebaseMessaging {
        static readonly object _lock = new object();
        static EventHandler<TokenReceivedEventArgs> _tokenReceived;
        static EventHandler<MessageReceivedEventArgs> _messageReceived;
        static string _token;
        static bool _registrationOnInit;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived {
            add {
                string token;
                lock (_lock) { _tokenReceived += value; token = _token; }
                if (token != null) value(null, new TokenReceivedEventArgs(token));
            }
            remove { lock (_lock) _tokenReceived -= value; }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived {
            add { lock (_lock) _messageReceived += value; }
            remove { lock (_lock) _messageReceived -= value; }
        }

        // Turning registration on issues a token when none exists yet.
        public static bool TokenRegistrationOnInitEnabled {
            get { return _registrationOnInit; }
            set {
                _registrationOnInit = value;
                // Here the token is a random string delivered synchronously on the setting thread,
                // while the SDK gets it from the messaging service and delivers it later.
                if (value && _token == null) RaiseToken("token-" + Guid.NewGuid().ToString("N"));
            }
        }

        public static void RaiseToken(string token) {
            EventHandler<TokenReceivedEventArgs> handler;
            lock (_lock) { _token = token; handler = _tokenReceived; }
            Console.WriteLine("Firebase: Messaging token " + token);
            handler?.Invoke(null, new TokenReceivedEventArgs(token));
        }

        public static void RaiseMessage(FirebaseMessage message) {
            EventHandler<MessageReceivedEventArgs> handler;
            lock (_lock) handler = _messageReceived;
            Console.WriteLine("Firebase: Messaging message " + message.MessageId);
            handler?.Invoke(null, new MessageReceivedEventArgs(message));
        }
    }
}
