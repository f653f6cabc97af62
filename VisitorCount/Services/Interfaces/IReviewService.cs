/*
 * Asks the user to rate the app and opens its store page.
 */
using System.Threading.Tasks;

namespace VisitorCount.Services.Interfaces
{
    public interface IReviewService
    {
        Task PromptForReview();

        void OpenStorePage();
    }
}
