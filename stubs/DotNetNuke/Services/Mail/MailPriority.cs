// Stand-in for DotNetNuke.Services.Mail.MailPriority (the DNN host).
namespace DotNetNuke.Services.Mail
{
    public enum MailPriority
    {
        Normal,
        Low,
        High
    }
}
