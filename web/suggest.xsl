<?xml version="1.0" encoding="UTF-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:template match="/">
<html><body><table border="1">
<tr><th>发件人</th><th>时间</th><th>内容</th></tr>
<xsl:for-each select="*/suggest">
<tr><td><xsl:value-of select="sender"/></td><td><xsl:value-of select="time"/></td><td><xsl:value-of select="content"/></td></tr>
</xsl:for-each>
</table></body></html>
</xsl:template>
</xsl:stylesheet>
