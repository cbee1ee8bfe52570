/*
 * Plain holder for a complaint reply's title, description, time and author; with no XML attributes
 * on it, XmlSerializer would write each public property as an element.
 */
using System;
using System.Xml.Serialization;

namespace PRIROVEL.ValriLix.Domain
{
    public class ComplaintReply
    {
        private String m_title;
        public String Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        private String m_description;
        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        

        private DateTime m_dateTime;
        public DateTime DateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        private String m_replyBy;
        public String ReplyBy
        {
            get { return m_replyBy; }
            set { m_replyBy = value; }
        }
    }
}
