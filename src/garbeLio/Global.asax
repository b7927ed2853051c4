<%@ Application Language="C#" Inherits="msXsms_Admin_Table_Management.Global" %>
