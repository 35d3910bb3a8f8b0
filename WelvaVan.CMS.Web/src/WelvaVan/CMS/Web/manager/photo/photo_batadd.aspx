<%@ Page Language="C#" AutoEventWireup="true" Inherits="WelvaVan.CMS.Web.manager.photo.photo_batadd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>批量上传图片</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<h3>批量上传图片</h3>
<input type="hidden" name="eId" value="1" />
<p>图片1：<input type="file" name="file1" /></p>
<p>图片2：<input type="file" name="file2" /></p>
<p>图片3：<input type="file" name="file3" /></p>
<p>图片4：<input type="file" name="file4" /></p>
<p>图片5：<input type="file" name="file5" /></p>
<p><asp:Button ID="btnUpImages" runat="server" Text="开始上传" OnClick="BtnUpImages_Click" /></p>
</form>
</body>
</html>
