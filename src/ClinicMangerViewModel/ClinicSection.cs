/*
 * Room and stock view models are the entity types themselves, by inheritance.
 */
using DraleTecModel.ClinicSection;

namespace ClinicMangerViewModel.ClinicSection;

public class ClinicRoomViewModel : ClinicRoom { }

public class ClinicStockViewModel : ClinicStock { }
