/*
 * Extension that converts a MailSender value to the display name shown for that sender. Any value
 * without a case throws ArgumentOutOfRangeException.
 */
namespace TELRANOR
{
    public static class MailSenderHelper
    {
        public static string ToFriendlyName(this MailSender sender)
        {
            switch (sender)
            {
                case MailSender.CatLady:
                    return "Dr. Eleanor Abernathy";
                case MailSender.CatLadyAssistant:
                    return "Dr. Lenny";
                case MailSender.FactGuy:
                    return "Maggie";
            }

            throw new System.ArgumentOutOfRangeException("sender");
        }
    }
}
