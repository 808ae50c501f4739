/*
 * The three senders a mail can come from.
 */
namespace TELRANOR
{
    public enum MailSender
    {
        CatLady,
        CatLadyAssistant,
        FactGuy
    }
}
