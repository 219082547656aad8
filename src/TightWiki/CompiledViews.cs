using Microsoft.AspNetCore.Razor.Hosting;

// The views that come as classes the Razor compiler generated, found by the view engine at their paths.
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Page_Display), "mvc.1.0.view", "/Views/Page/Display.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Page_Localization), "mvc.1.0.view", "/Views/Page/Localization.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Page_Revisions), "mvc.1.0.view", "/Views/Page/Revisions.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_AdminSecurity_Accounts), "mvc.1.0.view", "/Views/AdminSecurity/Accounts.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_AdminSecurity_Role), "mvc.1.0.view", "/Views/AdminSecurity/Role.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Admin_EventLog), "mvc.1.0.view", "/Views/Admin/EventLog.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Admin_EventLogEntry), "mvc.1.0.view", "/Views/Admin/EventLogEntry.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Profile_My), "mvc.1.0.view", "/Views/Profile/My.cshtml")]
