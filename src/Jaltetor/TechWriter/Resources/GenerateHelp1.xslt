<?xml version="1.0" encoding="utf-8"?>
<!--
	Turns the DocBook book into HTML Help 1 sources, all in one file: every file starts on a line
	<DIV class="snip">NAME</DIV> (Help1Output splits them apart). One page per topic (the preface,
	each part, reference and refentry, named by its id), the contents techwriter.hhc and the index
	techwriter.hhk. GenerateWeb.xslt imports this stylesheet and reuses its page rendering.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:d="http://docbook.org/ns/docbook" xmlns:xlink="http://www.w3.org/1999/xlink"
	exclude-result-prefixes="d xlink">

	<xsl:output method="html" indent="no" encoding="us-ascii"/>

	<!-- trial or full; with trial every page carries the notice and the watermark -->
	<xsl:param name="license" select="'trial'"/>

	<xsl:variable name="nl" select="'&#10;'"/>

	<xsl:template match="/">
		<xsl:apply-templates select="d:book/d:preface | d:book/d:part | d:book/d:part/d:reference | d:book/d:part/d:reference/d:refentry" mode="page"/>
		<DIV class="snip">techwriter.hhc</DIV>
		<html><body>
		<object type="text/site properties"><param name="Window Styles" value="0x800025"/></object>
		<ul><xsl:apply-templates select="d:book/d:preface | d:book/d:part" mode="toc"/></ul>
		</body></html>
		<xsl:value-of select="$nl"/>
		<DIV class="snip">techwriter.hhk</DIV>
		<html><body><ul>
		<xsl:for-each select="d:book/d:part/descendant-or-self::*[self::d:part or self::d:reference or self::d:refentry]/d:info/d:keywordset/d:keyword[normalize-space()]">
			<xsl:sort select="."/>
			<xsl:call-template name="entry">
				<xsl:with-param name="name" select="."/>
				<xsl:with-param name="file"><xsl:apply-templates select="../../.." mode="file"/></xsl:with-param>
			</xsl:call-template>
		</xsl:for-each>
		</ul></body></html>
		<xsl:value-of select="$nl"/>
	</xsl:template>

	<!-- contents: preface > part > reference > refentry -->
	<xsl:template match="*" mode="toc">
		<xsl:call-template name="entry">
			<xsl:with-param name="name"><xsl:apply-templates select="." mode="title"/></xsl:with-param>
			<xsl:with-param name="file"><xsl:apply-templates select="." mode="file"/></xsl:with-param>
		</xsl:call-template>
		<xsl:if test="d:reference | d:refentry">
			<ul><xsl:apply-templates select="d:reference | d:refentry" mode="toc"/></ul>
		</xsl:if>
	</xsl:template>

	<xsl:template name="entry">
		<xsl:param name="name"/>
		<xsl:param name="file"/>
		<li><object type="text/sitemap"><param name="Name" value="{$name}"/><param name="Local" value="{$file}"/></object></li>
	</xsl:template>

	<!-- file and title of a topic -->
	<xsl:template match="d:preface" mode="file">preface.html</xsl:template>
	<xsl:template match="*" mode="file"><xsl:value-of select="concat(@xml:id, '.html')"/></xsl:template>

	<xsl:template match="d:refentry" mode="title">
		<xsl:value-of select="(d:refmeta/d:refentrytitle | d:refnamediv/d:refname)[normalize-space()][1]"/>
	</xsl:template>
	<xsl:template match="*" mode="title"><xsl:value-of select="d:title"/></xsl:template>

	<!-- one page per topic -->
	<xsl:template match="*" mode="page">
		<xsl:call-template name="page">
			<xsl:with-param name="file"><xsl:apply-templates select="." mode="file"/></xsl:with-param>
			<xsl:with-param name="title"><xsl:apply-templates select="." mode="title"/></xsl:with-param>
			<xsl:with-param name="content"><xsl:apply-templates select="*"/></xsl:with-param>
		</xsl:call-template>
	</xsl:template>

	<xsl:template name="page">
		<xsl:param name="file"/>
		<xsl:param name="title"/>
		<xsl:param name="content"/>
		<DIV class="snip"><xsl:value-of select="$file"/></DIV>
		<html><head><title><xsl:value-of select="$title"/></title>
		<link rel="stylesheet" type="text/css" href="techwriter.css"/></head>
		<body>
			<xsl:if test="$license = 'trial'"><xsl:attribute name="class">trial</xsl:attribute></xsl:if>
			<xsl:call-template name="header"><xsl:with-param name="file" select="$file"/></xsl:call-template>
			<h1><xsl:value-of select="$title"/></h1>
			<xsl:copy-of select="$content"/>
			<xsl:if test="$license = 'trial'">
				<div class="notice"><h2>Notice</h2><p>This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.</p></div>
			</xsl:if>
		</body></html>
		<xsl:value-of select="$nl"/>
	</xsl:template>

	<!-- what comes above the title of every page -->
	<xsl:template name="header"/>

	<!-- topic content -->
	<xsl:template match="d:title | d:titleabbrev | d:info | d:refmeta | d:part | d:reference | d:refentry"/>

	<xsl:template match="d:simplesect | d:refsection">
		<h2><xsl:value-of select="d:title"/></h2>
		<xsl:apply-templates select="*"/>
	</xsl:template>

	<xsl:template match="d:refnamediv">
		<xsl:if test="normalize-space(d:refpurpose)">
			<h2>Description</h2>
			<p><xsl:apply-templates select="d:refpurpose/node()"/></p>
		</xsl:if>
	</xsl:template>

	<xsl:template match="d:para"><p><xsl:apply-templates/></p></xsl:template>

	<xsl:template match="d:programlisting"><pre><xsl:value-of select="."/></pre></xsl:template>

	<xsl:template match="d:itemizedlist"><ul><xsl:apply-templates select="d:listitem"/></ul></xsl:template>
	<xsl:template match="d:listitem"><li><xsl:apply-templates/></li></xsl:template>

	<xsl:template match="d:simplelist">
		<p>
			<xsl:for-each select="d:member">
				<xsl:if test="position() > 1"> | </xsl:if>
				<xsl:apply-templates/>
			</xsl:for-each>
		</p>
	</xsl:template>

	<xsl:template match="d:link">
		<a>
			<xsl:attribute name="href">
				<xsl:choose>
					<xsl:when test="@linkend"><xsl:value-of select="concat(@linkend, '.html')"/></xsl:when>
					<xsl:otherwise><xsl:value-of select="concat(substring-after(@xlink:href, '#'), '.html')"/></xsl:otherwise>
				</xsl:choose>
			</xsl:attribute>
			<xsl:apply-templates/>
		</a>
	</xsl:template>

	<xsl:template match="d:errortext"><span class="error"><xsl:apply-templates/></span></xsl:template>

	<xsl:template match="d:informaltable">
		<table class="{@class}" cellspacing="0">
			<xsl:for-each select="d:col"><col width="{@width}"/></xsl:for-each>
			<xsl:apply-templates select="d:thead/d:tr | d:tbody/d:tr"/>
		</table>
	</xsl:template>

	<xsl:template match="d:th"><th><xsl:apply-templates/></th></xsl:template>

	<!-- content-model rows: the class names startGroupN, groupN and endGroupN give the depth -->
	<xsl:template match="d:tr">
		<xsl:variable name="kind">
			<xsl:choose>
				<xsl:when test="starts-with(@class, 'startGroup')">startGroup</xsl:when>
				<xsl:when test="starts-with(@class, 'endGroup')">endGroup</xsl:when>
				<xsl:when test="starts-with(@class, 'group')">group</xsl:when>
			</xsl:choose>
		</xsl:variable>
		<xsl:variable name="level">
			<xsl:choose>
				<xsl:when test="$kind = 'group'"><xsl:value-of select="substring-after(@class, 'group') + 1"/></xsl:when>
				<xsl:when test="$kind != ''"><xsl:value-of select="substring-after(@class, $kind)"/></xsl:when>
				<xsl:otherwise>0</xsl:otherwise>
			</xsl:choose>
		</xsl:variable>
		<tr>
			<xsl:if test="$kind != ''"><xsl:attribute name="class"><xsl:value-of select="$kind"/></xsl:attribute></xsl:if>
			<xsl:for-each select="d:th | d:td">
				<xsl:apply-templates select=".">
					<xsl:with-param name="indent" select="(position() = 1) * $level * 16"/>
				</xsl:apply-templates>
			</xsl:for-each>
		</tr>
	</xsl:template>

	<xsl:template match="d:td">
		<xsl:param name="indent" select="0"/>
		<td>
			<xsl:if test="$indent > 0"><xsl:attribute name="style">padding-left: <xsl:value-of select="$indent + 4"/>px</xsl:attribute></xsl:if>
			<xsl:choose>
				<xsl:when test="@class = 'keyIcon'"><img src="key.gif" alt="Key"/></xsl:when>
				<xsl:when test="not(node())">&#160;</xsl:when>
				<xsl:otherwise><xsl:apply-templates/></xsl:otherwise>
			</xsl:choose>
		</td>
	</xsl:template>

	<!-- the compositor icons: the HTML one of the image set -->
	<xsl:template match="d:mediaobject">
		<xsl:variable name="images" select="d:imageobject/d:imagedata"/>
		<img alt="{normalize-space(d:textobject)}">
			<xsl:attribute name="src">
				<xsl:choose>
					<xsl:when test="$images[contains(@fileref, 'Help1.')]"><xsl:value-of select="$images[contains(@fileref, 'Help1.')]/@fileref"/></xsl:when>
					<xsl:when test="$images[@role = 'html']"><xsl:value-of select="$images[@role = 'html']/@fileref"/></xsl:when>
					<xsl:otherwise><xsl:value-of select="$images/@fileref"/></xsl:otherwise>
				</xsl:choose>
			</xsl:attribute>
		</img>
	</xsl:template>

	<!-- text in cells and descriptions keeps its line breaks -->
	<xsl:template match="d:td//text() | d:refpurpose/text()" name="lines">
		<xsl:param name="text" select="translate(., '&#13;', '')"/>
		<xsl:choose>
			<xsl:when test="contains($text, $nl)">
				<xsl:value-of select="substring-before($text, $nl)"/><br/>
				<xsl:call-template name="lines"><xsl:with-param name="text" select="substring-after($text, $nl)"/></xsl:call-template>
			</xsl:when>
			<xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
