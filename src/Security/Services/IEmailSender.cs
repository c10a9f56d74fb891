/*
 * Declares asynchronous sending of an email and of a confirmation email carrying a callback value.
 */
using System.Threading.Tasks;

namespace Security.Services
{
    public interface IEmailSender
    {
        Task SendEmailAsync(string email, string subject, string message);
        Task SendEmailConfirmationAsync(string email, object callbackUrl);
    }
}
