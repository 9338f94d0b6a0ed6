// Stand-in for Outlook's interop assembly, with only the members that send_outlook_msg calls:
// a mail's Display() prints it to standard output instead of opening it in Outlook.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public class ApplicationClass
    {
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItem();
        }
    }

    public class Attachments : List<string> { }

    public class MailItem
    {
        public string Subject;
        public string Body;
        public Attachments Attachments = new Attachments();

        public void Display()
        {
            Console.WriteLine("Subject: " + Subject);
            foreach (string attachment in Attachments)
                Console.WriteLine("Attachment: " + attachment);
            Console.WriteLine(Body);
        }
    }
}
