/*
 * The app's local settings row, kept in the Settings table with Id as its primary key.
 */
using System;
using QuaveRel.Mobile.Domain.Contracts;
using SQLite;

namespace QuaveRel.Mobile.Domain
{
    public class Settings : ILocalEntity
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public bool IsDirty { get; set; }
    }
}
