using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BravaFen.Tests
{
    /// <summary>
    /// Answers the modal windows the program opens while a test runs: every 50 ms it offers each
    /// open modal form to the handler, which returns true once it has dealt with that showing. A
    /// handler whose action opens a message box posts that action (BeginInvoke), so the message
    /// box is answered by a later tick. Message boxes are
    /// answered in turn from the given answers (OK when none is left) and their texts kept.
    /// </summary>
    public sealed class ModalDriver : IDisposable
    {
        private readonly Timer m_timer = new Timer();
        private readonly Queue<DialogResult> m_answers;
        private readonly Func<Form, bool> m_handler;
        private readonly HashSet<Form> m_handled = new HashSet<Form>();

        public ModalDriver(Func<Form, bool> _handler, params DialogResult[] _answers)
        {
            m_handler = _handler;
            m_answers = new Queue<DialogResult>(_answers);
            m_timer.Interval = 50;
            m_timer.Tick += OnTick;
            m_timer.Start();
        }

        public ModalDriver(params DialogResult[] _answers)
            : this(null, _answers)
        {
        }

        /// <summary>
        /// The texts of the message boxes answered so far.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }

        /// <summary>
        /// Runs _action on a thread of its own, so that its windows have their own message queue:
        /// Application.Exit, which the launcher calls, ends the queue of the thread it runs on.
        /// </summary>
        public static void RunOnOwnThread(Action _action)
        {
            Exception failure = null;
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                try
                {
                    _action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new TargetInvocationException(failure);
            }
        }

        /// <summary>
        /// A field of _owner, declared by its type or by a base type.
        /// </summary>
        public static T Field<T>(object _owner, string _name)
        {
            for (Type type = _owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(_owner);
                }
            }
            throw new MissingFieldException(_owner.GetType().Name, _name);
        }

        /// <summary>
        /// Calls a method of _owner, declared by its type or by a base type.
        /// </summary>
        public static object Call(object _owner, string _name, params object[] _arguments)
        {
            for (Type type = _owner.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    return method.Invoke(_owner, _arguments);
                }
            }
            throw new MissingMethodException(_owner.GetType().Name, _name);
        }

        private void OnTick(object sender, EventArgs e)
        {
            // A form shown again (a dialog reused by the program) is offered again.
            m_handled.RemoveWhere(form => !form.Visible);
            foreach (Form form in new List<Form>(GetOpenForms()))
            {
                if (!form.Visible || m_handled.Contains(form))
                {
                    continue;
                }

                if (form.GetType().Name == "MessageBoxForm")
                {
                    m_handled.Add(form);
                    Messages.Add(Field<string>(form, "msgbox_text"));
                    form.DialogResult = m_answers.Count > 0 ? m_answers.Dequeue() : DialogResult.OK;
                }
                else if (m_handler != null && form.Modal && m_handler(form))
                {
                    m_handled.Add(form);
                }
            }
        }

        private static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }
    }
}
