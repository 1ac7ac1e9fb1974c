/*
 * Clinic rooms and stores: entities tied to a clinic by ClinicId, each carrying a Code and a
 * soft-delete flag with its date; rooms also belong to a branch.
 */
namespace DraleTecModel.ClinicSection;

public class ClinicRoom : BaseEntity
{
    public int ClinicId { get; set; }
    public int BranchId { get; set; }
    public int Code { get; set; }
    public string? Name { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
}

public class ClinicStock : BaseEntity
{
    public int ClinicId { get; set; }
    public int Code { get; set; }
    public string? Name { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
}
