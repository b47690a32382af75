/*
 * Holds one audit entry's timestamps, label, code, reason and priority as plain fields, each with
 * a getter and a setter method. The setters are internal, so only code in the same assembly can
 * change an entry, while any caller can read it. Nothing is validated or derived: each setter
 * stores its argument as given, including null strings.
 */
using System;

internal sealed class AuditRecord {
    
    private DateTime createdAt;
    
    private string label;
    
    private DateTime updatedAt;
    
    private DateTime? archivedAt;
    
    private string code;
    
    private string reason;
    
    private int priority;
    
    internal AuditRecord() {
    }
    
    public DateTime GetCreatedAt() {
        return createdAt;
    }
    
    internal void SetCreatedAt(DateTime value) {
        createdAt = value;
    }
    
    public string GetLabel() {
        return label;
    }
    
    internal void SetLabel(string value) {
        label = value;
    }
    
    public DateTime GetUpdatedAt() {
        return updatedAt;
    }
    
    internal void SetUpdatedAt(DateTime value) {
        updatedAt = value;
    }
    
    public DateTime? GetArchivedAt() {
        return archivedAt;
    }
    
    /// <summary>
    /// Null clears the archive time; unlike the other two timestamps, this one is optional.
    /// </summary>
    internal void SetArchivedAt(DateTime? value) {
        archivedAt = value;
    }
    
    public string GetCode() {
        return code;
    }
    
    internal void SetCode(string value) {
        code = value;
    }
    
    public string GetReason() {
        return reason;
    }
    
    internal void SetReason(string value) {
        reason = value;
    }
    
    public int GetPriority() {
        return priority;
    }
    
    internal void SetPriority(int value) {
        priority = value;
    }
}
