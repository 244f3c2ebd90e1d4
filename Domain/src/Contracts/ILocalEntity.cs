/*
 * Contract for an entity kept in a local SQLite table: its key, and whether it has changed since
 * its last sync.
 */
using System;

namespace QuaveRel.Mobile.Domain.Contracts
{
    public interface ILocalEntity
    {
        Guid Id { get; set; }
        bool IsDirty { get; set; }
    }
}
