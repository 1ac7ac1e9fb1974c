/*
 * Booking status as a view model, adding nothing to the entity.
 */
using DraleTecModel.BookingSection;

namespace DraleTecCore.Models.BookingSection;

public class BookingStatusViewModel : BookingStatus { }
