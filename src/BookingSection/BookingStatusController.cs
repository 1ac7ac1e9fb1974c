/*
 * Exposes BookingStatus records over HTTP through the generic business controller base; the class
 * itself only stores the injected IBookingStatusService in ser.
 */
using ClinicMangerService.BookingSection;
using DraleTecCore.Models.BookingSection;
using DraleTecModel.BookingSection;
using Microsoft.AspNetCore.Mvc;
namespace ClinicMangerServer.Controllers.BookingSection
{
    public class BookingStatusController : ApiBaseBusinessController<BookingStatus, BookingStatusViewModel, IBookingStatusService>
    {
        public BookingStatusController(IBookingStatusService service)
        {
            ser = service;
        }

    }
}
