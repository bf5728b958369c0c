/*
 * Exercises the data layer against a real SQLite file supplied by TestBackEnd. It covers an
 * appointment's lifecycle through its repository, transactions opened with Begin and ended by
 * Rollback or Commit, and a hand-written parameterised query run through GetCustomList. Each test
 * gets a fresh class instance and a new back end, which Dispose removes.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using Dapper;

namespace CYRAREL.SELNOVIA.Infrastructure.Tests
{
    public class DataAccessTests : IDisposable
    {
        private readonly TestBackEnd _backEnd = new TestBackEnd();

        public void Dispose() => _backEnd.Dispose();

        [Fact]
        public void AppointmentGoesThroughAddGetUpdateAndDelete()
        {
            var repository = _backEnd.UnitOfWork.AppointmentsRepository;
            var appointment = new Appointments { PhysicianId = 3, PatientId = 4, AppointmentAt = new DateTime(2026, 12, 20, 9, 30, 0), Instructions = "Fasting", Status = "Booked" };

            // Add returns the new key, which is copied back onto the object because the later Get,
            // Delete and Update calls are keyed by it.
            appointment.Id = repository.Add(appointment);
            var stored = repository.Get(appointment.Id);
            Assert.Equal((3L, 4L, appointment.AppointmentAt, "Fasting", "Booked", appointment.CreatedOn),
                (stored.PhysicianId, stored.PatientId, stored.AppointmentAt, stored.Instructions, stored.Status, stored.CreatedOn));

            stored.Status = "Done";
            // Overwriting CreatedOn before Update, and then reading back the original value, shows
            // that Update leaves that column untouched.
            stored.CreatedOn = DateTime.MinValue;
            Assert.True(repository.Update(stored));
            var updated = repository.Get(x => x.Id == appointment.Id);
            Assert.Equal(("Done", appointment.CreatedOn), (updated.Status, updated.CreatedOn));

            repository.Delete(updated);
            // After Delete, the int overload of Get returns null, and Update returns false because
            // no row matches the key any more.
            Assert.Null(repository.Get((int)appointment.Id));
            Assert.False(repository.Update(updated));
        }

        [Fact]
        public void RollbackDropsAndCommitKeepsTheRowsOfTheTransaction()
        {
            var unitOfWork = _backEnd.UnitOfWork;

            // Each Add joins the transaction that Begin just opened, so Rollback discards
            // "Dropped" while Commit keeps "Kept".
            unitOfWork.MenuRepository.Add(new Menus { Name = "Dropped" }, unitOfWork.Begin());
            unitOfWork.Rollback();
            unitOfWork.MenuRepository.Add(new Menus { Name = "Kept" }, unitOfWork.Begin());
            unitOfWork.Commit();

            Assert.Equal(new[] { "Kept" }, unitOfWork.MenuRepository.GetAll().Select(m => m.Name));
        }

        [Fact]
        public void CustomListWithAParameterReturnsOnlyTheMatchingRows()
        {
            var unitOfWork = _backEnd.UnitOfWork;
            foreach (var name in new[] { "Home", "Roles", "Users" })
            {
                unitOfWork.MenuRepository.Add(new Menus { Name = name });
            }

            // Dapper fills Roles from the Id and Name columns of Menus, and @name binds to the
            // anonymous object's name property, so the filter drops only "Roles".
            var rows = unitOfWork.GetCustomList<Roles>(new CommandDefinition("SELECT Id, Name FROM Menus WHERE Name <> @name", new { name = "Roles" }));

            Assert.Equal(new[] { "Home", "Users" }, rows.Select(r => r.Name));
        }
    }
}
