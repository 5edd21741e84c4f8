<%@ WebService Language="C#" Class="Brims.DataExchg" %>
