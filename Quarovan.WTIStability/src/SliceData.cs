/*
 * Holds three integer settings, StriveCircle, StriveSpencer and StriveLift, with defaults of 30,
 * 50 and 50; each setter brackets the field write with DataEventPublisher.BeforeChange and
 * AfterChange calls that carry the property name.
 */
using System.Xml.Serialization;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Language;

namespace Quarovan.WTIStability
{
    public class SliceData
    {
        /// <summary>
        /// These defaults apply only to new instances; values assigned later, including by the XML
        /// serializer through the public setters, replace them.
        /// </summary>
        private int striveCircle = 30;
        private int striveLift = 50;
        private int striveSpencer = 50;

        public int StriveCircle
        {
            get
            {
                return striveCircle;
            }
            set
            {
                // There is no equality check, so assigning the current value still publishes both
                // the before and the after notification.
                DataEventPublisher.BeforeChange(this, "StriveCircle");
                striveCircle = value;
                DataEventPublisher.AfterChange(this, "StriveCircle");
            }
        }

        public int StriveSpencer
        {
            get
            {
                return striveSpencer;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "StriveSpencer");
                striveSpencer = value;
                DataEventPublisher.AfterChange(this, "StriveSpencer");
            }
        }

        public int StriveLift
        {
            get
            {
                return striveLift;
            }
            set
            {
                DataEventPublisher.BeforeChange(this, "StriveLift");
                striveLift = value;
                DataEventPublisher.AfterChange(this, "StriveLift");
            }
        }
    }
}
