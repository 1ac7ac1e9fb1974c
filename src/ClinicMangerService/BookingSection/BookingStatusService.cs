/*
 * Booking statuses get the plain create, read, update and delete of the generic base service, with
 * nothing added.
 */
using DraleTecCore.Models.BookingSection;
using DraleTecModel.BookingSection;

namespace ClinicMangerService.BookingSection;

public interface IBookingStatusService : IBaseBusinessService<BookingStatus, BookingStatusViewModel> { }

public class BookingStatusService(ClinicDbContext db) : BaseBusinessService<BookingStatus, BookingStatusViewModel>(db), IBookingStatusService { }
