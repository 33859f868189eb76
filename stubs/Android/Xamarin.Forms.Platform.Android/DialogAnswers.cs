// Stand-in for the Android device: the person answering dialogs. Answers come from a queue that a
// test fills in code, or a run fills from standard input (one line an answer). No answer: the
// dialog is dismissed.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
    internal static class DialogAnswers
    {
        /// <summary>How long a dialog waits for the next line of redirected standard input.</summary>
        static readonly TimeSpan InputWait = TimeSpan.FromSeconds(5);

        static readonly ConcurrentQueue<string> s_answers = new ConcurrentQueue<string>();
        static volatile bool s_readingInput;

        public static int Count => s_answers.Count;

        public static void Enqueue(string answer) => s_answers.Enqueue(answer);

        public static void Clear()
        {
            while (s_answers.TryDequeue(out _))
            {
            }
        }

        /// <summary>Reads standard input in the background, one answer a line, until it ends.</summary>
        public static void ReadStandardInput()
        {
            s_readingInput = true;
            var reader = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null)
                        s_answers.Enqueue(line);
                }
                catch (Exception)
                {
                    // Input closed.
                }
                finally
                {
                    s_readingInput = false;
                }
            }) { Name = "stdin", IsBackground = true };
            reader.Start();
        }

        /// <summary>The next answer, given after the dialog has been shown (answered is false when the dialog is dismissed).</summary>
        public static async Task<(bool Answered, string Answer)> NextAsync()
        {
            await Task.Yield();
            DateTime deadline = DateTime.UtcNow + InputWait;
            while (true)
            {
                if (s_answers.TryDequeue(out string answer))
                    return (true, answer);
                if (!s_readingInput || DateTime.UtcNow >= deadline)
                    return (false, null);
                await Task.Delay(20);
            }
        }
    }
}
