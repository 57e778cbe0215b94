// Stand-in for the phone's on-screen keyboard (Guide in XNA's GamerServices): the prompt goes to
// standard output and the answer is one line read from standard input.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        class KeyboardInputResult : IAsyncResult
        {
            public string Text;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + description);
            KeyboardInputResult result = new KeyboardInputResult();
            result.AsyncState = state;
            result.Text = Console.ReadLine();
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// The line typed, or null at the end of the input.
        /// </summary>
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((KeyboardInputResult)result).Text;
        }
    }
}
