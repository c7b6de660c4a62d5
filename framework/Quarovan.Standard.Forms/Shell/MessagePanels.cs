using System;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Logging;
using Quarovan.Standard.Validation;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// A list of messages (type, text, subject) that is filled anew when its source list is
    /// published as modified; double-clicking a message selects its subject.
    /// </summary>
    internal abstract class MessagePanel : UserControl
    {
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        protected MessagePanel()
        {
            // The column widths are in pixels.
            listView.Columns.Add("Type", 80);
            listView.Columns.Add("Message", 600);
            listView.Columns.Add("Subject", 200);
            listView.DoubleClick += (s, e) =>
            {
                // Messages without a subject have a null tag and select nothing.
                if (listView.SelectedItems.Count > 0 && listView.SelectedItems[0].Tag != null)
                {
                    DataEventPublisher.SelectionChanged(listView.SelectedItems[0].Tag);
                }
            };
            Controls.Add(listView);
            // The publisher is static, so the handler is removed again in Dispose.
            DataEventPublisher.OnDataListModified += OnDataListModified;
        }

        protected abstract bool IsSource(object list);

        protected abstract void Fill(ListView.ListViewItemCollection items);

        protected static ListViewItem CreateItem(string type, string text, object subject)
        {
            return new ListViewItem(new[] { type, text, subject != null ? subject.ToString() : string.Empty }) { Tag = subject };
        }

        protected override void Dispose(bool disposing)
        {
            DataEventPublisher.OnDataListModified -= OnDataListModified;
            base.Dispose(disposing);
        }

        private void OnDataListModified(object sender, PublishEventArgs e)
        {
            // Every panel hears every modified list, and each keeps only its own source, compared
            // by reference.
            if (!IsSource(sender))
            {
                return;
            }
            // Lists can be published off the user interface thread. Without a handle the refill is
            // skipped until a later publication.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)Refill);
                }
                return;
            }
            Refill();
        }

        private void Refill()
        {
            // BeginUpdate stops a redraw for each item while the list refills.
            listView.BeginUpdate();
            listView.Items.Clear();
            Fill(listView.Items);
            listView.EndUpdate();
        }
    }

    /// <summary>
    /// The results of the background validation.
    /// </summary>
    internal class ValidationPanel : MessagePanel
    {
        protected override bool IsSource(object list)
        {
            return list == RealTimeBackgroundValidator.ValidationResults;
        }

        protected override void Fill(ListView.ListViewItemCollection items)
        {
            // A snapshot, so a change to the results during the fill does not disturb the loop.
            foreach (IValidationResult result in RealTimeBackgroundValidator.ValidationResults.ToArray())
            {
                items.Add(CreateItem(result.MessageType.ToString(), result.Text, result.Subject));
            }
        }
    }

    /// <summary>
    /// The log messages, e.g. of the last calculation.
    /// </summary>
    internal class OutputPanel : MessagePanel
    {
        protected override bool IsSource(object list)
        {
            return list == LogManager.Messages;
        }

        protected override void Fill(ListView.ListViewItemCollection items)
        {
            // A snapshot, so a message logged during the fill does not disturb the loop.
            foreach (LogMessage message in LogManager.Messages.ToArray())
            {
                items.Add(CreateItem(message.MessageType.ToString(), message.Message, message.Subject));
            }
        }
    }
}
