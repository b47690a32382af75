<%@ Page Language="C#" %>
<!DOCTYPE html>
<html><head><title>No access</title></head><body><p id="noaccess">You have no access to this page.</p></body></html>
