/*
 * Exposes the visitor count, async ways to change it, and an event that tells listeners the count
 * changed.
 */
using System;
using System.Threading.Tasks;

namespace VisitorCount.Services.Interfaces
{
    public interface IDataService
    {
        int Count { get; }

        event EventHandler CountChanged;

        Task IncrementCounterAsync();

        Task DecrementCounterAsync();

        Task SetCounterAsync(int value);

        Task ResetCounterAsync();
    }
}
