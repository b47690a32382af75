/*
 * Holds a token's subject, issuer, audience and revision, plus its issued, expiry and refresh
 * times, as plain fields with getter and setter methods. The setters are internal, so only code in
 * the same assembly can change a record. Each setter stores its argument unchecked: no order among
 * the three times is enforced, and null means a time is unset.
 */
using System;

internal sealed class TokenRecord {
    
    private DateTimeOffset? issuedAt;
    
    private string subject;
    
    private DateTimeOffset? expiresAt;
    
    private DateTimeOffset? refreshAt;
    
    private string issuer;
    
    private string audience;
    
    private int revision;
    
    internal TokenRecord() {
    }
    
    public DateTimeOffset? GetIssuedAt() {
        return issuedAt;
    }
    
    internal void SetIssuedAt(DateTimeOffset? value) {
        issuedAt = value;
    }
    
    public string GetSubject() {
        return subject;
    }
    
    internal void SetSubject(string value) {
        subject = value;
    }
    
    public DateTimeOffset? GetExpiresAt() {
        return expiresAt;
    }
    
    internal void SetExpiresAt(DateTimeOffset? value) {
        expiresAt = value;
    }
    
    public DateTimeOffset? GetRefreshAt() {
        return refreshAt;
    }
    
    internal void SetRefreshAt(DateTimeOffset? value) {
        refreshAt = value;
    }
    
    public string GetIssuer() {
        return issuer;
    }
    
    internal void SetIssuer(string value) {
        issuer = value;
    }
    
    public string GetAudience() {
        return audience;
    }
    
    internal void SetAudience(string value) {
        audience = value;
    }
    
    public int GetRevision() {
        return revision;
    }
    
    /// <summary>
    /// The revision is stored as given; nothing here increments it.
    /// </summary>
    internal void SetRevision(int value) {
        revision = value;
    }
}
